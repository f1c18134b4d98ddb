// Stand-in for 2D Toolkit's text mesh: it holds the text that a label shows.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
}
