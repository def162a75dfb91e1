// Stand-in for 2D Toolkit (tk2d), a renderer: nothing is drawn; the sprite's name and the text are kept for the host to read.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);
	public string spriteName;
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = new Color(1, 1, 1, 1);
	public void Commit() { }
}
