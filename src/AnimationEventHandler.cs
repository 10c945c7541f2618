using UnityEngine;

/// <summary>
/// Relays animation events from this object to callbackTarget by method name.
/// </summary>
public class AnimationEventHandler : MonoBehaviour
{
	// Example callback
	// Message that will be sent when an animation event occurs specified in the animation file
	// should be defined as the following:
	// private void OnAnimationEvent(string eventName) { ... }
	// This method could be used directly or for scripted animations
	[SerializeField] private GameObject callbackTarget;
	/// <summary>
	/// Must match a method name on a component of callbackTarget, or the call does nothing.
	/// </summary>
	[SerializeField] private string callback;
	[SerializeField] private string callbackReversedAnimations;

	private void OnAnimationEvent(string eventName)
	{
		if(callbackTarget != null)
		{
			// DontRequireReceiver means a missing method raises no error. The event name is passed
			// on as the argument.
			callbackTarget.SendMessage(callback, eventName, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnAnimationReversedEvent(string eventName)
	{
		// Reversed animations go through their own callback name, so forward and reverse handlers
		// can differ.
		if(callbackTarget != null)
		{
			callbackTarget.SendMessage(callbackReversedAnimations, eventName, SendMessageOptions.DontRequireReceiver);
		}
	}
}
