/*
 * Component holding an inspector-assigned Transform and a SetPicture method that takes a
 * GameObject.
 */
using UnityEngine;

public class FriendPictureSupport : MonoBehaviour 
{
	[SerializeField]
	private Transform picturePosition;

	public void SetPicture(GameObject gameObject)
	{

	}
}
