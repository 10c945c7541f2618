// Stand-in for the mesh exploder kit (DeadZoneKit): exploding an object just hides it.
using UnityEngine;

namespace DeadZoneKit
{
	public class ExploderObject : MonoBehaviour
	{
		public void Explode()
		{
			gameObject.SetActive(false);
		}
	}
}
