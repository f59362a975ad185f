using UnityEngine;

//Fade a canvas group when opening and/or closing the ui
public class UIAnimationFade : UIAnimationTransition
{
    public CanvasGroup Target;

    [Range(0, 1)]
    public float ToAlpha = 1;

    [Range(0, 1)]
    public float FromAlpha = 0;

    protected override void UpdateAnimation()
    {
        // At progress 0 alpha is FromAlpha and at 1 it is ToAlpha.
        Target.alpha = FromAlpha + (AnimationProgress * (ToAlpha - FromAlpha));
    }
}
