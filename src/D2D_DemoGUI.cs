/*
 * Draws four stacked buttons that reload the scene or halve, blur or double the sharpness of each
 * sprite listed in D2D_DestructibleSprite.DestructibleSprites.
 */
using UnityEngine;

// This component adds a GUI to the current scene
[ExecuteInEditMode]
[AddComponentMenu("Destructible 2D/D2D Demo GUI")]
public class D2D_DemoGUI : MonoBehaviour
{
	// Handle GUI
	protected virtual void OnGUI()
	{
		// The GUI rects
		var reloadRect    = new Rect(5,  50, 100, 50);
		// Each rect starts 55 pixels below the last, leaving a 5-pixel gap under each 50-pixel
		// button.
		var halveRect     = new Rect(5, 105, 100, 50);
		var blurRect      = new Rect(5, 160, 100, 50);
		var sharpnessRect = new Rect(5, 215, 100, 50);

		// Reload scene
		if (GUI.Button(reloadRect, "Reload")) Application.LoadLevel(Application.loadedLevel);

		if (GUI.Button(halveRect, "Halve"))
		{
			foreach (var sprite in D2D_DestructibleSprite.DestructibleSprites)
			{
				sprite.HalveAlphaTexAndSplitMinPixels();
			}
		}

		if (GUI.Button(blurRect, "Blur"))
		{
			foreach (var sprite in D2D_DestructibleSprite.DestructibleSprites)
			{
				sprite.BlurAlphaTex();
			}
		}

		if (GUI.Button(sharpnessRect, "Sharpness"))
		{
			foreach (var sprite in D2D_DestructibleSprite.DestructibleSprites)
			{
				// Presses compound, so three presses multiply sharpness by 8.
				sprite.Sharpness *= 2.0f;
			}
		}
	}
}
