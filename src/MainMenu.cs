using UnityEngine;

/// <summary>
/// The menu scene's panels: main, world and level menu, one shown at a time.
/// </summary>
public class MainMenu : MonoBehaviour {

	public enum MenuState { MAINMENU, WORLDMENU, LEVELMENU }

	public MenuState menuState = MenuState.MAINMENU;

	public GameObject mainMenu;
	public GameObject worldMenu;
	public GameObject levelMenu;

	private static MainMenu _instance = null;
	public static MainMenu Instance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	// Loads the settings; a level left for the world menu comes back to it.
	void Start () {
		GameManager.Instance.Init();
		if(GameManager.Instance.backToWorldMenu) {
			GameManager.Instance.backToWorldMenu = false;
			SetWorldMenu();
		}
	}

	public void SetMainMenu() {
		SetMenu(MenuState.MAINMENU);
	}

	public void SetWorldMenu() {
		SetMenu(MenuState.WORLDMENU);
	}

	private void SetMenu(MenuState pState) {
		menuState = pState;
		mainMenu.SetActive(pState == MenuState.MAINMENU);
		worldMenu.SetActive(pState == MenuState.WORLDMENU);
		levelMenu.SetActive(pState == MenuState.LEVELMENU);
	}
}
