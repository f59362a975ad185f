/*
 * Moves Target between a hidden position and its shown position captured in Init. The hidden
 * position is the shown position plus HiddenPositionOffset. Progress 0 is hidden, 1 is shown, and
 * 0.5 is midway.
 */
using UnityEngine;
using UE = UnityEngine;
using Ease = UIAnimationEasing;

public class UIAnimationSlide : UIAnimationTransition
{

    public UE.Transform Target;

    public Vector3 HiddenPositionOffset;

    private Vector3 _shownPosition;

    private Vector3 _hiddenPosition;


    override public void Init()
    {
        _shownPosition = Target.localPosition;
        _hiddenPosition = _shownPosition + HiddenPositionOffset;
    }

    override protected void UpdateAnimation()
    {
        Target.localPosition = _hiddenPosition + AnimationProgress * (_shownPosition - _hiddenPosition);
    }
}
