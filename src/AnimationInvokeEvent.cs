/*
 * Exposes two public methods that fire inspector-assigned UnityEvents, one as a start hook and one
 * as an end hook.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimationInvokeEvent : MonoBehaviour
{
    public UnityEvent animationStartEvents;
    public UnityEvent animationEndEvents;

    public void OnStartCallActivity()
    {
        animationStartEvents.Invoke();
    }

    public void OnEndCallActivity()
    {
        animationEndEvents.Invoke();
    }
}
