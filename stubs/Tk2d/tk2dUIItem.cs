// Stand-in for 2D Toolkit (a 2D sprite and text kit): a UI button that sends a message to a target when clicked.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName;

	/// <summary>
	/// Called by the host on a tap: sends the method to the target with this item as argument.
	/// </summary>
	public void Click()
	{
		if(sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this, SendMessageOptions.RequireReceiver);
	}
}
