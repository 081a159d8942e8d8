/*
 * Drives one level scene: pausing, finishing, failing, retrying and leaving for the menus. Each of
 * these updates the shared GameManager singleton and then loads a scene through CameraFade. Awake
 * publishes this object as the static instance that other scripts reach through Instance().
 * Finishing or failing first disables vehicles, camera following and the GUI. One second later it
 * shows the result popup, plays a sound if sound is on, and after a win may show an ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class CCLevelController : MonoBehaviour {

	public LevelState levelState;

	private static CCLevelController _instance = null;
	public static CCLevelController Instance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		if(GameManager.Instance.useAds) {
			GameManager.Instance.ShowBanner(true);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void BackToMenu() {
		// Unpausing before each scene load puts Time.timeScale back to 1, because timeScale is
		// global and would otherwise stay 0 in the loaded scene.
		MakePause(false);
		GameManager.Instance.gameState = GameManager.GameState.MENU;
		GameManager.Instance.ShowAd(ADTYPE.CHARTBOOST);
		CameraFade.LoadLevel("MenuScene", GameManager.Instance.menuBlendTime, GameManager.Instance.menuBlendTime, Color.black);
	}

	public void BackToWorldMenu() {
		MakePause(false);
		// This flag tells the menu scene to open the world menu instead of the main menu.
		GameManager.Instance.backToWorldMenu = true;
		GameManager.Instance.gameState = GameManager.GameState.MENU;
		CameraFade.LoadLevel("MenuScene", GameManager.Instance.menuBlendTime, GameManager.Instance.menuBlendTime, Color.black);
	}

	public void RepeatLevel() {
		MakePause(false);
		GameManager.Instance.gameState = GameManager.GameState.GAME;
		CameraFade.LoadLevel(Application.loadedLevelName, GameManager.Instance.menuBlendTime, GameManager.Instance.menuBlendTime, Color.black);
	}

	/// <summary>
	/// Pausing stops game time entirely by setting timeScale 0, swaps in the pause popup and hides
	/// the GUI; unpausing reverses all three steps.
	/// </summary>
	public void MakePause(bool pPause) {
		if(pPause) {
			levelState = LevelState.PAUSE;
			CCPopupManager.Instance().SetWindow(PopUpType.PAUSE);
			Time.timeScale = 0;
			CCGUI.Instance().SetGUIVisibilty(false);
		}
		else {
			levelState = LevelState.PLAY;
			CCPopupManager.Instance().SetWindow(PopUpType.NONE);
			Time.timeScale = 1;
			CCGUI.Instance().SetGUIVisibilty(true);
		}
	}

	public void NextLevel() {
		if(!GameManager.Instance.isBonusLevel) {
			// currentWorld is 1-based but GetWorldLength takes a 0-based index. For example, at
			// world 2, level 5 of a 5-level world, 6 > 5, so the player goes to the world menu.
			if(GameManager.Instance.currentLevel + 1 <= GameManager.Instance.GetWorldLength(GameManager.Instance.currentWorld - 1)) {
				GameManager.Instance.currentLevel++;
				MakePause(false);
				GameManager.Instance.gameState = GameManager.GameState.GAME;
				int world = GameManager.Instance.currentWorld;
				int level = GameManager.Instance.currentLevel;
				// Builds a scene name such as "World_2_Level_3"; a scene with exactly that name
				// must exist.
				string worldLevel = "World_" + world + "_Level_" + level;
				CameraFade.LoadLevel(worldLevel, GameManager.Instance.menuBlendTime, GameManager.Instance.menuBlendTime, Color.black);
			}
			else {
				BackToWorldMenu();
			}
		}
		else {
			GameManager.Instance.isBonusLevel = false;
			BackToWorldMenu();
		}
	}

	public void LevelCompleted() {
		levelState = LevelState.COMPLETED;
		CCVehicleController.Instance().DisableAllVehicles();
		CCCamera.Instance().RemoveFollowPoint();
		CCGUI.Instance().RemoveGUI();
		
		if(!GameManager.Instance.isBonusLevel) {
			// Stars are stored by 0-based world and level indices, and bonus levels are never
			// recorded.
			GameManager.Instance.SetStars(GameManager.Instance.currentWorld - 1, GameManager.Instance.currentLevel - 1, true);
		}
		
		// Invoke looks up the method by its name string, so renaming LevelCompletedInvoke breaks
		// this call silently.
		Invoke("LevelCompletedInvoke", 1.0f);
	}

	private void LevelCompletedInvoke() {
		if(GameManager.Instance.currentWorld == 1) {
			// In world 1 an ad shows only on odd levels from 3 up (3, 5, 7…); in other worlds it
			// shows on even levels.
			if(GameManager.Instance.currentLevel > 2) {
				if((GameManager.Instance.currentLevel + 1) % 2 == 0) {
					GameManager.Instance.ShowAd(ADTYPE.RANDOM);
				}
			}
		}
		else {
			if(GameManager.Instance.currentLevel % 2 == 0) {
				GameManager.Instance.ShowAd(ADTYPE.RANDOM);
			}
		}

		if(GameManager.Instance.useSound) {
			SoundManager.Instance().PlayAudio("Success");
		}
		CCPopupManager.Instance().SetWindow(PopUpType.FINISH);
	}
	
	public void LevelFailed() {
		levelState = LevelState.GAMEOVER;
		CCVehicleController.Instance().DisableAllVehicles();
		CCCamera.Instance().RemoveFollowPoint();
		CCGUI.Instance().RemoveGUI();
		Invoke("LevelFailedInvoke", 1.0f);
	}

	private void LevelFailedInvoke() {
		if(GameManager.Instance.useSound) {
			SoundManager.Instance().PlayAudio("Fail");
		}
		CCPopupManager.Instance().SetWindow(PopUpType.GAMEOVER);
	}
	
	
}
