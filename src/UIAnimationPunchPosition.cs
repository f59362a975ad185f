/*
 * Init records the rest position. Each update offsets Target from it along Direction by the punch
 * curve value for the current progress, times PunchAmplitude.
 */
using UnityEngine;
using UE = UnityEngine;
using Ease = UIAnimationEasing;

public class UIAnimationPunchPosition : UIAnimation
{

    public UE.Transform Target;

    public Vector3 Direction;
    private Vector3 _defaultPosition;

    public float PunchAmplitude = 1.0f;

    override public void Init()
    {
        _defaultPosition = Target.localPosition;
    }

    override protected void UpdateAnimation()
    {
        float position = Ease.punch(PunchAmplitude, AnimationProgress);
        Target.localPosition = _defaultPosition + position * PunchAmplitude * Direction;
    }

}
