// Stand-in for 2D Toolkit (a 2D sprite and text kit): a nine-sliced sprite holding its size and colour.
using UnityEngine;

public class tk2dSlicedSprite : MonoBehaviour
{
	public Vector2 dimensions;
	public Color color = Color.white;
}
