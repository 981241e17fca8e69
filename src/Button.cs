using UnityEngine;

/// <summary>
/// In-scene button with a collider: FingerGod's press and release become OnButtonDown and
/// OnButtonUp, with this button as the argument, sent to the receiver object. A press released
/// off the button (OnFingerCancel) ends the same way, so that a slide ends wherever it is released.
/// </summary>
public class Button : MonoBehaviour
{
	public GameObject receiver;

	protected void OnFingerBegin()
	{
		Send("OnButtonDown");
	}

	protected void OnFingerEnd()
	{
		Send("OnButtonUp");
	}

	protected void OnFingerCancel()
	{
		Send("OnButtonUp");
	}

	protected virtual void Send(string message)
	{
		receiver.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
	}
}
