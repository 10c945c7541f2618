// Stand-in for 2D Toolkit (a 2D sprite and text kit): a text label holding its text and colour.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField]
	private string _text = "";

	public Color color = Color.white;

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}
}
