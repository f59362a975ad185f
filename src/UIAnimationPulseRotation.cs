/*
 * Swings Target's z rotation sinusoidally between MinRotation and MaxRotation, one cycle per
 * Duration seconds of Time.time. With -10 and 10, the middle is 0 and the angle is
 * 10·sin(2πt/Duration).
 */
using UnityEngine;
using UE = UnityEngine;

public class UIAnimationPulseRotation : UIAnimation
{

    public UE.Transform Target;

    public float MinRotation = -10.0f;

    public float MaxRotation = 10.0f;

    override protected void UpdateAnimation()
    {

        float TotalRotation = MaxRotation - MinRotation;
        float HalfRotation = TotalRotation / 2;
        float MiddleRotation = MinRotation + HalfRotation;

        float speed = 2 * Mathf.PI / Duration;
        float current_rotation = MiddleRotation + HalfRotation * Mathf.Sin(speed * Time.time);

        Target.transform.localEulerAngles = new Vector3(0, 0, current_rotation);
    }

}
