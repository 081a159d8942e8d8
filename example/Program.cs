// The example host: it plays the engine's part for the game's scripts. It registers one builder per
// scene (the stand-in for the scene files), loads MenuScene, prints the state and then runs the
// commands read from standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using ChartboostSDK;

public static class Scenes
{
	public static string settingsUrl = new Uri(Path.Combine(AppContext.BaseDirectory, "Settings.txt")).AbsoluteUri;

	public static void Register()
	{
		Engine.AddScene("MenuScene", Menu);
		// 8 worlds × 15 levels give 120 scenes, World_1_Level_1 to World_8_Level_15, all built
		// alike.
		for (int world = 1; world <= 8; world++)
			for (int level = 1; level <= 15; level++)
				Engine.AddScene("World_" + world + "_Level_" + level, Level);
		Engine.AddScene("D2D_Demo", Demo);
	}

	// What a level button of the level menu does.
	public static void PlayLevel(int pWorld, int pLevel)
	{
		// World and level are 1-based, as in the scene name; stars count from 0, so Show asks for
		// currentWorld - 1.
		GameManager.Instance.currentWorld = pWorld;
		GameManager.Instance.currentLevel = pLevel;
		GameManager.Instance.gameState = GameManager.GameState.GAME;
		Application.LoadLevel("World_" + pWorld + "_Level_" + pLevel);
	}

	// The shown UI button of that name is tapped.
	public static void Tap(string pButton)
	{
		// Only active buttons are found, so a hidden panel's buttons can't be tapped. Where names
		// repeat, the first shown one wins. No match throws from First.
		UnityEngine.Object.FindObjectsOfType<Button>().First(b => b.gameObject.name == pButton).onClick.Invoke();
	}

	// The physics' collision report: pBy hits the brick at that relative speed.
	public static void Hit(float pSpeed, string pBy = "WreckingBall")
	{
		// The relative speed's magnitude is pSpeed. pBy must carry a Collider2D, since the contact
		// takes it.
		GameObject.Find("Brick").SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find(pBy), new Vector2(0, pSpeed)));
	}

	static void Menu()
	{
		// Set right after AddComponent: during a scene build Awake waits until the whole scene
		// stands, so it sees these values.
		GameManager manager = Make("000_GameManager").AddComponent<GameManager>();
		manager.url = settingsUrl;
		// DEBUGMODE true would make Init clear the saved data and unlock every star.
		manager.DEBUGMODE = false;
		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		menu.mainMenu = MakePanel("MainPanel", menu.gameObject, true, ("Play", menu.SetWorldMenu));
		menu.worldMenu = MakePanel("WorldPanel", menu.gameObject, false);
		menu.levelMenu = MakePanel("LevelPanel", menu.gameObject, false);
		PopUpManager popUps = Make("PopUpManager").AddComponent<PopUpManager>();
		popUps.quitPopUp = MakePanel("QuitPopUp", popUps.gameObject, false);
		MakeSounds("Click");
	}

	static void Level()
	{
		CCLevelController controller = Make("LevelController").AddComponent<CCLevelController>();
		CCPopupManager popUps = Make("PopupManager").AddComponent<CCPopupManager>();
		// Repeat, Menu and Worlds recur across windows; Tap finds the right one only while one
		// window is shown.
		popUps.pauseWindow = MakePanel("PauseWindow", popUps.gameObject, false, ("Resume", () => controller.MakePause(false)), ("Repeat", controller.RepeatLevel), ("Menu", controller.BackToMenu));
		popUps.finishWindow = MakePanel("FinishWindow", popUps.gameObject, false, ("Next", controller.NextLevel), ("Repeat", controller.RepeatLevel), ("Worlds", controller.BackToWorldMenu));
		popUps.gameOverWindow = MakePanel("GameOverWindow", popUps.gameObject, false, ("Repeat", controller.RepeatLevel), ("Menu", controller.BackToMenu), ("Worlds", controller.BackToWorldMenu));
		CCGUI gui = Make("GUI").AddComponent<CCGUI>();
		gui.gui = MakePanel("GUIPanel", gui.gameObject, true, ("Pause", () => controller.MakePause(true)));
		GameObject vehicle = MakeBody("Vehicle", null, 0);
		Make("VehicleController").AddComponent<CCVehicleController>().vehicles = new[] { vehicle.GetComponent<Rigidbody2D>() };
		Make("Camera").AddComponent<CCCamera>().followPoint = vehicle.transform;
		MakeSounds("Click", "Slam", "Success", "Fail");

		GameObject brick = Make("Brick");
		brick.AddComponent<tk2dSprite>();
		brick.AddComponent<AudioSource>();
		brick.AddComponent<Collider2D>();
		// The explosion starts inactive under the brick, so Destroy on the brick takes it too.
		GameObject explosion = Make("Explosion", brick, false);
		explosion.AddComponent<AudioSource>();
		explosion.AddComponent<ExplosionSound>();
		brick.AddComponent<PBrickDestroy>().explosion = explosion;
		GameObject ball = Make("WreckingBall");
		ball.tag = "WreckingBall";
		ball.AddComponent<Collider2D>();

		MakeLift("Lift_AUTOMATIC", PElevator.ElevatorType.AUTOMATIC, 2);
		MakeLift("Lift_ONEDIRECTION", PElevator.ElevatorType.ONEDIRECTION, 2);
		MakeLift("Lift_UPNDOWN", PElevator.ElevatorType.UPNDOWN, 2);
		PGrapDoor door = Make("Door").AddComponent<PGrapDoor>();
		Engine.SetField(door, "width", 3f);
		door.elevator = MakeBody("DoorPanel", door.gameObject, 0);
		PGrapDoorVertical doorVertical = Make("DoorVertical").AddComponent<PGrapDoorVertical>();
		Engine.SetField(doorVertical, "width", 3f);
		doorVertical.elevator = MakeBody("DoorVerticalPanel", doorVertical.gameObject, 0);
		MakeSignal(doorVertical.gameObject);
		GameObject pulse = Make("Pulse");
		pulse.AddComponent<tk2dSprite>();
		pulse.AddComponent<AlphaPulse>();
	}

	static void Demo()
	{
		Make("DemoGUI").AddComponent<D2D_DemoGUI>();
		Make("Sprite_A").AddComponent<D2D_DestructibleSprite>();
		D2D_DestructibleSprite sprite = Make("Sprite_B").AddComponent<D2D_DestructibleSprite>();
		sprite.AlphaWidth = 32;
		sprite.AlphaHeight = 16;
	}

	public static PElevator MakeLift(string pName, PElevator.ElevatorType pType, float pHeight)
	{
		PElevator lift = Make(pName).AddComponent<PElevator>();
		lift.elevatorType = pType;
		Engine.SetField(lift, "height", pHeight);
		lift.elevator = MakeBody(pName + "_Car", lift.gameObject, 0);
		MakeSignal(lift.gameObject);
		return lift;
	}

	/// <summary>
	/// The parent is set first, so SetActive wakes nothing under an inactive parent.
	/// </summary>
	static GameObject Make(string pName, GameObject pParent = null, bool pActive = true)
	{
		GameObject go = new GameObject(pName);
		if (pParent != null)
			go.transform.parent = pParent.transform;
		go.SetActive(pActive);
		return go;
	}

	static GameObject MakeBody(string pName, GameObject pParent, float pX)
	{
		GameObject body = Make(pName, pParent);
		body.transform.position = new Vector3(pX, 0, 0);
		body.AddComponent<Rigidbody2D>();
		return body;
	}

	static void MakeSignal(GameObject pParent)
	{
		GameObject signal = Make("Signal", pParent);
		signal.AddComponent<tk2dSprite>();
		signal.AddComponent<Signal>();
	}

	static GameObject MakePanel(string pName, GameObject pParent, bool pActive, params (string name, Action click)[] pButtons)
	{
		GameObject panel = Make(pName, pParent, pActive);
		foreach (var button in pButtons)
			Make(button.name, panel).AddComponent<Button>().onClick.AddListener(button.click);
		return panel;
	}

	static void MakeSounds(params string[] pNames)
	{
		GameObject manager = Make("SoundManager");
		manager.AddComponent<SoundManager>().sounds = pNames.Select(n => Make(n, manager).AddComponent<AudioSource>()).ToArray();
	}
}

public static class Program
{
	static readonly string[] panels = { "MainPanel", "WorldPanel", "LevelPanel", "QuitPopUp", "GUIPanel", "PauseWindow", "FinishWindow", "GameOverWindow" };

	public static void Main()
	{
		// A dot is then the decimal sign everywhere, both in "wait 0.5" and in Show's numbers.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Application.LoadLevel("MenuScene");
		// Start runs in the first frame; the web settings it asks for arrive in the second.
		Engine.Frame();
		Engine.Frame();
		Show();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			// Repeated spaces count as one; blank lines are skipped and not echoed.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Console.WriteLine("> " + line.Trim());
			try
			{
				Run(words);
			}
			catch (IndexOutOfRangeException)
			{
				Console.WriteLine("missing argument for " + words[0]);
			}
			catch (Exception e)
			{
				Console.WriteLine("can't " + line.Trim() + ": " + e.Message);
			}
		}
	}

	static void Run(string[] pWords)
	{
		switch (pWords[0])
		{
		case "level":
			Scenes.PlayLevel(int.Parse(pWords[1]), int.Parse(pWords[2]));
			break;
		case "load":
			Application.LoadLevel(pWords[1]);
			break;
		case "wait":
			// At 60 frames per second, "wait 1.1" runs 66 frames, "wait 0.01" runs one, and zero
			// or less runs none.
			for (int frames = (int)Math.Round(float.Parse(pWords[1]) * 60); frames > 0; frames--)
				Engine.Frame();
			break;
		case "key":
			// Key names are case-sensitive; an unknown one throws and lands in the general catch.
			Engine.PressKey(Enum.Parse<KeyCode>(pWords[1]));
			Engine.Frame();
			break;
		case "click":
			Engine.Click(pWords[1]);
			// GUI.Button reports the click in this frame and consumes it, so only one button takes
			// it.
			Engine.Frame();
			break;
		case "tap":
			// No frame runs here: the listeners run inside Tap.
			Scenes.Tap(pWords[1]);
			break;
		case "hit":
			Scenes.Hit(float.Parse(pWords[1]));
			Engine.Frame();
			break;
		case "press":
		case "release":
			// press passes true and release false; the object must carry an IButton.
			GameObject.Find(pWords[1]).GetComponent<IButton>().OnButton(pWords[0] == "press");
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("unknown command: " + pWords[0]);
			break;
		}
	}

	static void Show()
	{
		GameManager manager = GameManager.Instance;
		CCLevelController controller = UnityEngine.Object.FindObjectsOfType<CCLevelController>().FirstOrDefault();
		Console.WriteLine("scene " + Application.loadedLevelName + " | gameState " + manager.gameState + " | levelState " + (controller != null ? controller.levelState.ToString() : "-") + " | time scale " + Time.timeScale);
		// MainMenu.Instance is only asked for while a MainMenu object is active.
		Console.WriteLine("shown: " + string.Join(" ", panels.Where(p => GameObject.Find(p) != null)) + " | menu " + (GameObject.Find("MainMenu") != null ? MainMenu.Instance().menuState.ToString() : "-"));
		Console.WriteLine("stars in world " + manager.currentWorld + ": " + manager.GetStarsInWorld(manager.currentWorld - 1) + " | ads: chartboost " + Chartboost.shown + ", unity " + Advertisement.shown + ", banner " + (Advertisement.Banner.visible ? "on" : "off"));
		Console.WriteLine("sounds played here: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.playCount > 0).Select(a => a.gameObject.name + " " + a.playCount)));
		foreach (PElevator lift in UnityEngine.Object.FindObjectsOfType<PElevator>())
			Console.WriteLine(lift.gameObject.name + " y " + lift.elevator.transform.position.y.ToString("0.00") + " " + lift.gameObject.GetComponentInChildren<tk2dSprite>().spriteName);
		foreach (PGrapDoor door in UnityEngine.Object.FindObjectsOfType<PGrapDoor>())
			Console.WriteLine(door.gameObject.name + " x " + door.elevator.transform.position.x.ToString("0.00"));
		foreach (PGrapDoorVertical door in UnityEngine.Object.FindObjectsOfType<PGrapDoorVertical>())
			Console.WriteLine(door.gameObject.name + " y " + door.elevator.transform.position.y.ToString("0.00") + " " + door.gameObject.GetComponentInChildren<tk2dSprite>().spriteName);
		foreach (PBrickDestroy brick in UnityEngine.Object.FindObjectsOfType<PBrickDestroy>())
			Console.WriteLine("brick " + brick.GetComponent<tk2dSprite>().spriteName + " | solved " + brick.solved);
		foreach (AlphaPulse pulse in UnityEngine.Object.FindObjectsOfType<AlphaPulse>())
			Console.WriteLine("pulse alpha " + pulse.GetComponent<tk2dSprite>().color.a.ToString("0.00"));
		foreach (D2D_DestructibleSprite sprite in D2D_DestructibleSprite.DestructibleSprites)
			Console.WriteLine(sprite.gameObject.name + " texture " + sprite.AlphaWidth + "x" + sprite.AlphaHeight + " | mean alpha " + sprite.AlphaData.Average().ToString("0.00") + " | SplitMinPixels " + sprite.SplitMinPixels + " | Sharpness " + sprite.Sharpness);
	}
}
