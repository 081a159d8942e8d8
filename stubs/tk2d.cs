// Stand-in for the 2D Toolkit sprites (tk2d): a sprite keeps its colour and the name of the sprite it
// shows. Nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public string spriteName;

	public void SetSprite(string pName)
	{
		spriteName = pName;
	}
}

public class tk2dSlicedSprite : MonoBehaviour
{
	public Color color = Color.white;
}
