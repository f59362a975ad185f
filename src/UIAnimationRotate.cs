/*
 * Rotates Target about z between a hidden angle and its shown angle captured in Init. The hidden
 * angle is the shown angle plus HiddenRotationOffset. With shown 0 and offset 90, progress 0.5
 * gives 45°.
 */
using UnityEngine;
using UE = UnityEngine;
using Ease = UIAnimationEasing;

public class UIAnimationRotate : UIAnimationTransition
{

    public UE.Transform Target;

    public float HiddenRotationOffset;

    private float _shownRotation;

    private float _hiddenRotation;


    override public void Init()
    {
        _shownRotation = Target.localEulerAngles.z;
        _hiddenRotation = _shownRotation + HiddenRotationOffset;
    }

    override protected void UpdateAnimation()
    {
        Target.localEulerAngles = new Vector3(0, 0, _hiddenRotation + AnimationProgress * (_shownRotation - _hiddenRotation));
    }
}
