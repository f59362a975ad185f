/*
 * Pulses Target's uniform scale sinusoidally, one cycle per Duration seconds of Time.time. With 1
 * and 2, the scale is 1.5 + 0.5·sin(2πt/Duration), ranging over 1 to 2.
 */
using UnityEngine;
using UE = UnityEngine;

public class UIAnimationPulseScale : UIAnimation
{

    public UE.Transform Target;

    public float MinScale = 1.0f;

    public float MaxScale = 2.0f;

    override protected void UpdateAnimation()
    {

        float TotalScale = MaxScale - MinScale;
        float HalfScale = TotalScale / 2;
        float MiddleScale = MinScale + HalfScale;

        float speed = 2 * Mathf.PI / Duration;
        float current_scale = MiddleScale + HalfScale * Mathf.Sin(speed * Time.time);

        Target.transform.localScale = new Vector3(current_scale, current_scale, current_scale);
    }

}
