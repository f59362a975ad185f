using UnityEngine;

//Pulse the position of a transform around its default position
public class UIAnimationPulsePosition : UIAnimation
{
    public Transform Target;

    public Vector3 PulseOffset = Vector3.zero;

    private Vector3 _defaultPosition;

    public override void Init()
    {
        // Captures Target's local position as the rest point.
        _defaultPosition = Target.localPosition;
    }

    protected override void UpdateAnimation()
    {
        float timeScale = Mathf.PI * 2 / Duration;        
        float pulse = Mathf.Sin(timeScale * Time.time);        

        // Swings between the rest point plus and minus PulseOffset over each Duration.
        Target.localPosition = _defaultPosition + (pulse * PulseOffset);
    }
}
