/*
 * Scales Target uniformly to 1 plus the punch curve value for the current progress.
 */
using UnityEngine;
using UE = UnityEngine;
using Ease = UIAnimationEasing;

public class UIAnimationPunchScale : UIAnimation
{

    public UE.Transform Target;

    public float PunchAmplitude = 1.0f;

    override protected void UpdateAnimation()
    {

        float scale = Ease.punch(PunchAmplitude, AnimationProgress);
        Target.transform.localScale = new Vector3(1.0f + scale, 1.0f + scale, 1.0f + scale);
    }

}
