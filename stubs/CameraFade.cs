// Stand-in for the CameraFade script: LoadLevel fades out over pFadeOut seconds of scaled time, loads
// the level and fades back in over pFadeIn. Nothing is drawn.
using System.Collections;
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	public static void LoadLevel(string pLevel, float pFadeOut, float pFadeIn, Color pColor)
	{
		CameraFade fade = new GameObject("CameraFade").AddComponent<CameraFade>();
		DontDestroyOnLoad(fade);
		fade.StartCoroutine(fade.Fade(pLevel, pFadeOut, pFadeIn));
	}

	IEnumerator Fade(string pLevel, float pFadeOut, float pFadeIn)
	{
		yield return new WaitForSeconds(pFadeOut);
		Application.LoadLevel(pLevel);
		yield return new WaitForSeconds(pFadeIn);
		Destroy(gameObject);
	}
}
