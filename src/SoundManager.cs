using UnityEngine;

/// <summary>
/// Plays the scene's sounds by name; each AudioSource is named after its sound.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioSource[] sounds;

	private static SoundManager _instance = null;
	public static SoundManager Instance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	public void PlayAudio(string pName) {
		GetSound(pName).Play();
	}

	public void setVolume(string pName, float pVolume) {
		GetSound(pName).volume = pVolume;
	}

	private AudioSource GetSound(string pName) {
		return System.Array.Find(sounds, s => s.gameObject.name == pName);
	}
}
