/*
 * Uses the progress directly as uniform scale: 0 collapses Target and 1 is full size.
 */
using UnityEngine;
using UE = UnityEngine;
using Ease = UIAnimationEasing;

public class UIAnimationScale : UIAnimationTransition
{

    public UE.Transform Target;
    
    
    override protected void UpdateAnimation()
    {
        Target.localScale = new Vector3(AnimationProgress, AnimationProgress, AnimationProgress);
    }
}
