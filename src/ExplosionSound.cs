using UnityEngine;

/// <summary>
/// Plays its AudioSource once when spawned, only if sound is enabled.
/// </summary>
public class ExplosionSound : MonoBehaviour {

	private AudioSource explosionSound;

	// Use this for initialization
	void Awake () {
		explosionSound = GetComponent<AudioSource>();	
	}

	// Use this for initialization
	void Start () {
		if(GameManager.Instance.useSound) {
			explosionSound.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
