using UnityEngine;

/// <summary>
/// Shows one of the level's windows (pause, finish, game over) and hides the others.
/// </summary>
public class CCPopupManager : MonoBehaviour {

	public GameObject pauseWindow;
	public GameObject finishWindow;
	public GameObject gameOverWindow;

	private static CCPopupManager _instance = null;
	public static CCPopupManager Instance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	public void SetWindow(PopUpType pType) {
		pauseWindow.SetActive(pType == PopUpType.PAUSE);
		finishWindow.SetActive(pType == PopUpType.FINISH);
		gameOverWindow.SetActive(pType == PopUpType.GAMEOVER);
	}
}
