/*
 * Relays one animation event to subscribed callbacks: handlers join or leave the delegate, and
 * CallAnimationEvent invokes them all, or does nothing when none are registered.
 */
using UnityEngine;

public class AnimationEventHelper : MonoBehaviour
{
    public delegate void AnimatioEventCall();
    public AnimatioEventCall animationEventCalled;

    public void AddOnAnimationEvent(AnimatioEventCall function)
    {
        animationEventCalled += function;
    }

    public void RemoveOnAnimationEvent(AnimatioEventCall function)
    {
        animationEventCalled -= function;
    }

    public void CallAnimationEvent()
    {
        animationEventCalled?.Invoke();
    }
}
