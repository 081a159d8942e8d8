// Stand-in for the Destructible 2D sprite: its alpha texture (a blank, fully opaque placeholder of the
// sprite's size), SplitMinPixels and Sharpness, and the halving and blurring that the demo asks of it.
// Nothing is drawn, cut or split.
using System;
using System.Linq;
using UnityEngine;

public class D2D_DestructibleSprite : MonoBehaviour
{
	public int AlphaWidth = 64, AlphaHeight = 64;
	public float[] AlphaData;
	public int SplitMinPixels = 16;
	public float Sharpness = 1;

	// The live ones in the scene.
	public static D2D_DestructibleSprite[] DestructibleSprites
	{
		get { return FindObjectsOfType<D2D_DestructibleSprite>(); }
	}

	void Awake()
	{
		AlphaData = Enumerable.Repeat(1f, AlphaWidth * AlphaHeight).ToArray();
	}

	// Half the size each way, each pixel the mean of the 2x2 it replaces.
	public void HalveAlphaTexAndSplitMinPixels()
	{
		int width = Math.Max(1, AlphaWidth / 2), height = Math.Max(1, AlphaHeight / 2);
		float[] half = new float[width * height];
		for (int y = 0; y < height; y++)
			for (int x = 0; x < width; x++)
				half[y * width + x] = (Alpha(2 * x, 2 * y) + Alpha(2 * x + 1, 2 * y) + Alpha(2 * x, 2 * y + 1) + Alpha(2 * x + 1, 2 * y + 1)) / 4;
		AlphaWidth = width;
		AlphaHeight = height;
		AlphaData = half;
		SplitMinPixels /= 2;
	}

	// Each pixel the mean of its 3x3 neighbourhood; outside the texture counts as transparent.
	public void BlurAlphaTex()
	{
		float[] blurred = new float[AlphaData.Length];
		for (int y = 0; y < AlphaHeight; y++)
			for (int x = 0; x < AlphaWidth; x++)
				for (int i = 0; i < 9; i++)
					blurred[y * AlphaWidth + x] += Alpha(x + i % 3 - 1, y + i / 3 - 1) / 9;
		AlphaData = blurred;
	}

	float Alpha(int pX, int pY)
	{
		return pX >= 0 && pY >= 0 && pX < AlphaWidth && pY < AlphaHeight ? AlphaData[pY * AlphaWidth + pX] : 0;
	}
}
