using UnityEngine;

/// <summary>
/// The level's in-game GUI, hidden while paused and removed once the level ends.
/// </summary>
public class CCGUI : MonoBehaviour {

	public GameObject gui;
	private bool removed = false;

	private static CCGUI _instance = null;
	public static CCGUI Instance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	public void SetGUIVisibilty(bool pVisible) {
		// Once removed, the GUI stays hidden for the rest of the level.
		gui.SetActive(pVisible && !removed);
	}

	public void RemoveGUI() {
		removed = true;
		SetGUIVisibilty(false);
	}
}
