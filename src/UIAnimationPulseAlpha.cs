using UnityEngine;

//Pulse the alpha of a canvas group between a min and max value
public class UIAnimationPulseAlpha : UIAnimation
{
    public CanvasGroup Target;

    [Range(0, 1)]
    public float MaxAlpha = 1;

    [Range(0, 1)]
    public float MinAlpha = 0;

    protected override void UpdateAnimation()
    {
        float delta = MaxAlpha - MinAlpha;
        float mid = delta / 2;
        float midAlpha = MinAlpha + mid;
        // One full sine cycle lasts Duration seconds, e.g. a Duration of 2 gives a period of 2
        // seconds.
        float timeScale = Mathf.PI * 2 / Duration;

        // Follows Time.time rather than the animation timer, so the phase is shared across pulses
        // and keeps moving only while time is not paused.
        Target.alpha = midAlpha + (mid * Mathf.Sin(timeScale * Time.time));
    }
}
