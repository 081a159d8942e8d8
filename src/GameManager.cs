using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using ChartboostSDK;
using System.Collections.Generic;
using System;

/// <summary>
/// Game manager singleton that holds and loads Game Settings and Controlls the ad appearence.
/// </summary>
public class GameManager : MonoBehaviour, IStoreListener
{
	public bool useAds = true;
	public bool adFreeVersion = false;

	/// <summary>
	/// Renaming this key loses the saved ad-free state on existing installs, and ads would return.
	/// </summary>
	private const string AD_KEY = "TestSettings";

	public STORE store;

	/// <summary>
	/// The settings, 1 Settings File for all Levels (otherwise i need to go into every single level Prefab and need to reconfigure all vars)
	/// </summary>
	public static GameManager _instance = null;
	//bool to controll if the game is used with sound
	public bool useSound;
	//bool to controll if the game is used with music
	public bool useMusic; 
	// Bonus stage is unlocked?
	public bool bonus = false;

	public bool backToWorldMenu = false;
	public bool isBonusLevel = false;

	public GameState gameState;

	/// <summary>
	/// These counts size the star arrays on load and bound the loop in GetStarsInWorld.
	/// </summary>
	public static int world1LevelNum = 15;
	public static int world2LevelNum = 15;
	public static int world3LevelNum = 15;
	public static int world4LevelNum = 15;
	public static int world5LevelNum = 15;
	public static int world6LevelNum = 15;
	public static int world7LevelNum = 15;
	public static int world8LevelNum = 15;

	public int currentLevel = 0;
	public int currentWorld = 0;

	//bool array for the Star System in World1
	public bool[] world1Stars;
	//bool array for the Star System in World2
	public bool[] world2Stars;
	//bool array for the Star System in World3
	public bool[] world3Stars;
	//bool array for the Star System in World4
	public bool[] world4Stars;
	//bool array for the Star System in World5
	public bool[] world5Stars;
	//bool array for the Star System in World6
	public bool[] world6Stars;
	//bool array for the Star System in World7
	public bool[] world7Stars;
	//bool array for the Star System in World8
	public bool[] world8Stars;

	[Tooltip("This is the string that will be sent if users choose to rate the app in your store")]

	public static string RATELINK = "market://details?id=com.example.constructioncrew"; 

	[Tooltip("This is the string that will be sent if users choose to rate the app in your store")]

	public static string FACEBOOKLINK = "http://www.facebook.com"; 

	public static string kProductIDNonConsumable = "adfree";

	/// <summary>
	/// These are static, so a GameManager created later shares the store connection and does not
	/// initialize again.
	/// </summary>
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	public float menuBlendTime = 0.25f;

	public bool firstStart = true;

	/// <summary>
	/// When true, Init wipes every PlayerPrefs key, including the ad-free flag, sound, music and
	/// bonus, and marks every star as earned in memory.
	/// </summary>
	public bool DEBUGMODE = true;

	public string gameLink = "https://play.google.com/store/apps/details?id=com.example.constructioncrew";

	public bool WWWUseAds = true;
	public bool WWWUseChartBoost = true;
	public bool WWWUseAdmob = true;

	public string url = "http://settings.example/ConstructionCrew/ConstructionCrewSettings.txt";

	public void ShowAd(ADTYPE pAdType = ADTYPE.UNITY) {
		// This flag is false after the ad-free purchase, after RemoveAds, or in an adFreeVersion
		// build.
		if (!useAds)
			return; 

		if (pAdType == ADTYPE.RANDOM) {
			// The int overload excludes the upper bound, so only the ADTYPE values 0 and 1 can be
			// picked.
			pAdType = (ADTYPE)UnityEngine.Random.Range (0, 2);
		}
		switch (pAdType) {
		case ADTYPE.CHARTBOOST:
			// Nothing is shown when the remote flag is off or the SDK is not ready. There is no
			// fallback to the other network.
			if(WWWUseChartBoost && Chartboost.isInitialized())
				Chartboost.showInterstitial (CBLocation.HomeScreen);
			break;
		case ADTYPE.UNITY:
			if(Advertisement.IsReady())
				Advertisement.Show();
			break;
		default:
			break;
		}
	}

	public void ShowBanner(bool pVisible) {
		// Visibility here depends on WWWUseAdmob, not on useAds.
		if (pVisible && WWWUseAdmob)
			Advertisement.Banner.Show ();
		else
			Advertisement.Banner.Hide ();
	}

	public void BuyAdFree() {
		BuyNonConsumable();
	}


	//shop
	public void InitializePurchasing() 
	{
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Add non-Consumable Product.  
		builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);

		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}


	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyNonConsumable()
	{
		// Buy the non-Consumable product using its general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(kProductIDNonConsumable);
	}


	private void BuyProductID(string productId)
	{
		// If Purchasing has been initialized ...
		if (IsInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID(productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
				// asynchronously.
				m_StoreController.InitiatePurchase(product);
			}
			// Otherwise ...
			else
			{
				// ... report the product look-up failure situation  
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		// Otherwise ...
		else
		{
			// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
			// retrying initiailization.
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}


	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// ... begin restoring purchases
			Debug.Log("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		// Otherwise ...
		else
		{
			// We are not running on an Apple device. No work is necessary to restore purchases.
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}


	//  
	// --- IStoreListener
	//

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log("OnInitialized: PASS");

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// The non consumable item has been successfully purchased, grant this item to the player.
		if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// The grant is saved before Complete is returned. With Complete, the store does not
			// deliver this purchase again on the next launch.
			SetAd(false);
		}

		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}

	//Load the ad settings from the web
	IEnumerator GetWWWInfo() {
		using (WWW www = new WWW (url)) {
			// The request is awaited before text is read. The using block disposes it after
			// parsing.
			yield return www;

			LoadWWWInfo (www.text);
		}
	}

	static string[] GetLines(string pTextAsset) {
		// "\r\n" is listed first so Windows line endings are removed whole and leave no trailing
		// '\r' on the values.
		return pTextAsset.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
	}

	static string GetValue(string[] plines, string pTag) {
		for (int i=0; i<plines.Length; i++) {
			if (plines[i].Contains(pTag)) {
				return GetTag (plines [i], pTag);
			}
		}
		// An empty result reaches bool.Parse in LoadWWWInfo, which accepts only true/false (any
		// case, surrounding whitespace allowed).
		return string.Empty;
	}

	static string GetTag(string pLine, string pTag) {
		// The line must contain the tag in square brackets. The value is the text after the first
		// bracketed tag, up to the next one if present. For example, "[ADMOB]false[ADMOB]" yields
		// "false".
		string[] settings =  pLine.Split(new string[] {"[" + pTag + "]"}, StringSplitOptions.None);
		return settings[1];
	}

	void LoadWWWInfo (string pText) {
		string[] lines = GetLines (pText);

		string chartboost = GetValue (lines,"CHARTBOOST");
		string admob = GetValue (lines,"ADMOB");

		// Both values are parsed before either is saved, so a parse failure leaves the stored
		// flags unchanged.
		WWWUseChartBoost = bool.Parse (chartboost);
		WWWUseAdmob = bool.Parse (admob);

		SetWWWAdmob (WWWUseAdmob);
		SetWWWChartBoost (WWWUseChartBoost);

		Debug.Log ("WWWUseChartBoost: " + WWWUseChartBoost);
		Debug.Log ("WWWUseAdmob: " + WWWUseAdmob);
	}

	public void GetWWWAdmob() {
		// If the key was never written, the default is "true". bool.ToString writes
		// "True"/"False", which bool.Parse reads back.
		WWWUseAdmob = bool.Parse (PlayerPrefs.GetString ("WWWUseAdmob", "true"));
	}

	public void SetWWWAdmob(bool pAdmob) {
		WWWUseAdmob = pAdmob;
		PlayerPrefs.SetString ("WWWUseAdmob", pAdmob.ToString ());
	}

	public void GetWWWChartBoost() {
		WWWUseChartBoost = bool.Parse (PlayerPrefs.GetString ("WWWUseChartBoost", "true"));
	}

	public void SetWWWChartBoost(bool pChartBoost) {
		WWWUseChartBoost = pChartBoost;
		PlayerPrefs.SetString ("WWWUseChartBoost", pChartBoost.ToString ());
	}

	public static GameManager Instance
	{
		get
		{
			// The object is looked up by name on every access, so the scene object must be named
			// exactly this. If no such object exists, a new one is created with a fresh
			// GameManager whose fields are not yet loaded.
			GameObject go = GameObject.Find("000_GameManager");
			if (go == null) {
				go = new GameObject("000_GameManager");
				_instance = go.AddComponent<GameManager>();
			} else {
				_instance = go.GetComponent<GameManager>();
			}
			return _instance;
		}
	}

	//Load all stars from PlayerPrefs
	public void GetAllStars()
	{
		// Keys and order must match SetAllStars. World 6 uses a differently shaped key. The last
		// argument sets the length read when nothing is stored yet.
		world1Stars = PlayerPrefsX.GetBoolArray ("World1Stars", false, world1LevelNum);
		world2Stars = PlayerPrefsX.GetBoolArray ("World2Stars", false, world2LevelNum);
		world3Stars = PlayerPrefsX.GetBoolArray ("World3Stars", false, world3LevelNum);
		world4Stars = PlayerPrefsX.GetBoolArray ("World4Stars", false, world4LevelNum);
		world5Stars = PlayerPrefsX.GetBoolArray ("World5Stars", false, world5LevelNum);
		world6Stars = PlayerPrefsX.GetBoolArray ("World6NewStars", false, world6LevelNum);
		world7Stars = PlayerPrefsX.GetBoolArray ("World7Stars", false, world7LevelNum);
		world8Stars = PlayerPrefsX.GetBoolArray ("World8Stars", false, world8LevelNum);
	}

	//Set all stars to PlayerPrefs
	public void SetAllStars()
	{
		PlayerPrefsX.SetBoolArray("World1Stars", world1Stars);
		PlayerPrefsX.SetBoolArray("World2Stars", world2Stars);
		PlayerPrefsX.SetBoolArray("World3Stars", world3Stars);
		PlayerPrefsX.SetBoolArray("World4Stars", world4Stars);
		PlayerPrefsX.SetBoolArray("World5Stars", world5Stars);
		PlayerPrefsX.SetBoolArray("World6NewStars", world6Stars);
		PlayerPrefsX.SetBoolArray("World7Stars", world7Stars);
		PlayerPrefsX.SetBoolArray("World8Stars", world8Stars);
	}

	/// <summary>
	/// pWorld is zero-based, so 0 means world 1. A world with 15 levels checks indices 0..14. An
	/// unknown world has length 0 and yields 0 stars.
	/// </summary>
	public int GetStarsInWorld(int pWorld) {
		int starsInWorld = 0;
		for (int i=0; i< GetWorldLength(pWorld); i++) {
			if (GetStars (pWorld, i)) {
				starsInWorld++;
			}
		}
		return starsInWorld;
	}

	public int GetWorldLength(int pWorld) {
		int worldLength = 0;
		switch (pWorld) {
		case 0:
			worldLength = world1LevelNum;
			break;
		case 1:
			worldLength = world2LevelNum;
			break;
		case 2:
			worldLength = world3LevelNum;
			break;
		case 3:
			worldLength = world4LevelNum;
			break;
		case 4:
			worldLength = world5LevelNum;
			break;
		case 5:
			worldLength = world6LevelNum;
			break;
		case 6:
			worldLength = world7LevelNum;
			break;
		case 7:
			worldLength = world8LevelNum;
			break;
		default:
			break;
		}
		return worldLength;
	}

	/// <summary>
	/// Gets one Star (true or false)
	/// </summary>
	/// <returns><c>true</c>, star = true, else star = false</returns>
	/// <param name="pLevel">P level.</param>

	public bool GetStars(int pWorld, int pLevel) {
		// pLevel indexes the array directly, so a value outside 0..length-1 throws
		// IndexOutOfRangeException. An unknown world returns false.
		switch (pWorld) {
		case 0:
			return world1Stars [pLevel];
		case 1:
			return world2Stars [pLevel];
		case 2:
			return world3Stars [pLevel];
		case 3:
			return world4Stars [pLevel];
		case 4:
			return world5Stars [pLevel];
		case 5:
			return world6Stars [pLevel];
		case 6:
			return world7Stars [pLevel];
		case 7:
			return world8Stars [pLevel];
		}
		return false;
	}

	/// <summary>
	/// Sets one star.
	/// </summary>
	/// <param name="pLevel">P level.</param>
	/// <param name="pStars">If set to <c>true</c> p stars.</param>

	public void SetStars(int pWorld, int pLevel, bool pStars) {
		switch (pWorld) {
		case 0:
			world1Stars [pLevel] = pStars;
			break;
		case 1:
			world2Stars [pLevel] = pStars;
			break;
		case 2:
			world3Stars [pLevel] = pStars;
			break;
		case 3:
			world4Stars [pLevel] = pStars;
			break;
		case 4:
			world5Stars [pLevel] = pStars;
			break;
		case 5:
			world6Stars [pLevel] = pStars;
			break;
		case 6:
			world7Stars [pLevel] = pStars;
			break;
		case 7:
			world8Stars [pLevel] = pStars;
			break;
		default:
			break;
		}
		// Every single change rewrites all eight arrays, even when pWorld matched no case.
		SetAllStars ();
	}

	/// <summary>
	/// Loads if the game has Sound or not
	/// </summary>

	public void GetSound() {
		useSound = bool.Parse (PlayerPrefs.GetString ("Sound", "true"));
	}

	/// <summary>
	/// Saves if the game has Sound or not
	/// </summary>
	/// <param name="pSound">If set to <c>true</c> p sound.</param>

	public void SetSound(bool pSound) {
		useSound = pSound;
		PlayerPrefs.SetString ("Sound", pSound.ToString ());
	}

	/// <summary>
	/// Loads and Saves if the bonus Level is unlocked.
	/// </summary>

	public void GetBonus() {
		// Renaming this key would lock the bonus stage again for existing players.
		bonus = bool.Parse (PlayerPrefs.GetString ("b_temp", "false"));
	}

	public void SetBonus(bool pBonus) {
		bonus = pBonus;
		PlayerPrefs.SetString ("b_temp", bonus.ToString());
	}

	/// <summary>
	/// Loads if the game has Music or not
	/// </summary>

	public void GetMusic() {
		useMusic = bool.Parse (PlayerPrefs.GetString ("Music", "true"));
	}

	/// <summary>
	/// Saves if the game has Music or not
	/// </summary>
	/// <param name="pMusic">If set to <c>true</c> p music.</param>

	public void SetMusic(bool pMusic) {
		useMusic = pMusic;
		PlayerPrefs.SetString ("Music", pMusic.ToString());
	}

	/// <summary>
	/// Loads if the game has Ads or not
	/// </summary>

	public void GetAd() {
		useAds = bool.Parse (PlayerPrefs.GetString (AD_KEY, "true"));
	}

	/// <summary>
	/// Saves if the game has Ads or not
	/// </summary>
	/// <param name="pSound">If set to <c>true</c> p sound.</param>

	public void SetAd(bool pSound) {
		useAds = pSound;
		PlayerPrefs.SetString (AD_KEY, pSound.ToString());
	}

	public void RemoveAds() {
		SetAd (false);
	}

	/// <summary>
	/// Update handles only MENU and GAME. Escape in the other states plays the click sound and does
	/// nothing else.
	/// </summary>
	public enum GameState
	{
		MENU,
		GAME,
		DEAD,
		FINSHED,
		PAUSE,
	}

	public void Init () {

		// InitializePurchasing checks both references again, so a repeated call is a no-op once
		// initialization has finished.
		if (m_StoreController == null)
		{
			// If we haven't set up the Unity Purchasing reference
			InitializePurchasing();
		}

		if (firstStart) {
			Chartboost.cacheInterstitial(CBLocation.HomeScreen);
			Chartboost.cacheInPlay (CBLocation.HomeScreen);
			// StartCoroutine runs GetWWWInfo only up to its first yield. The Get* calls below
			// therefore read the values saved by an earlier run, and the downloaded values replace
			// them only when the request completes.
			StartCoroutine (GetWWWInfo ());
		}

		GetMusic ();
		GetSound ();
		GetAllStars ();
		GetBonus ();
		GetAd ();
		GetWWWAdmob ();
		GetWWWChartBoost ();

		if (DEBUGMODE) {
			// This runs after the Get* calls, so the fields keep their loaded values while storage
			// is wiped. The stars are set only in memory and are not saved until a later SetStars
			// call. It needs the arrays that GetAllStars just loaded.
			TestStars ();
		}

		// This runs after GetAd so a stored "True" cannot turn ads back on. The override is not
		// saved.
		if (adFreeVersion) {
			useAds = false;
		}

		// Later Init calls skip the ad caching and the settings download.
		firstStart = false;
	}

	/// <summary>
	/// Clears the saved data and unlocks all Stars, for testing purposes.
	/// </summary>
	void TestStars() {
		PlayerPrefs.DeleteAll ();
		for (int i=0; i<world1Stars.Length; i++) {
			world1Stars [i] = true;
		}
		for (int i=0; i<world2Stars.Length; i++) {
			world2Stars [i] = true;
		}
		for (int i=0; i<world3Stars.Length; i++) {
			world3Stars [i] = true;
		}
		for (int i=0; i<world4Stars.Length; i++) {
			world4Stars [i] = true;
		}
		for (int i=0; i<world5Stars.Length; i++) {
			world5Stars [i] = true;
		}
		for (int i=0; i<world6Stars.Length; i++) {
			world6Stars [i] = true;
		}
		for (int i=0; i<world7Stars.Length; i++) {
			world7Stars [i] = true;
		}
		for (int i=0; i<world8Stars.Length; i++) {
			world8Stars [i] = true;
		}
	}

	/// <summary>
	/// Keeps the first instance and destroyes next instances of this object.
	/// </summary>

	public void Awake() {
		// This is called before the duplicate check, so a duplicate is also marked persistent
		// until Destroy removes it at the end of the frame.
		DontDestroyOnLoad (this);
		if (_instance == null)
			_instance = this;
			
		if (_instance != this) {
			Destroy(gameObject);
		}
			
	}

	/// <summary>
	/// Sets the final game link.
	/// </summary>

	void Start() {
		switch (store) {
		case STORE.PLAY:
			gameLink = "https://play.google.com/store/apps/details?id=com.example.constructioncrew";
			break;
		case STORE.YANDEX:
			gameLink = "http://www.studio.example/games/construction-crew/";
			break;
		case STORE.SLIDEME:
			gameLink = "http://slideme.org/application/construction-crew";
			break;
		case STORE.SAMSUNG:
			gameLink = "http://www.studio.example/games/construction-crew/";
			break;
		case STORE.TSTORE:
			gameLink = "http://www.studio.example/games/construction-crew/";
			break;
		case STORE.IOS:
			//Define the applications frame rate.
			Application.targetFrameRate = 60;
			gameLink = "http://www.studio.example/games/construction-crew/";
			break;
		case STORE.OPERA:
			gameLink = "http://www.studio.example/games/construction-crew/";
			break;
		case STORE.MOBANGO:
			gameLink = "http://www.studio.example/games/construction-crew/";
			break;
		case STORE.AMAZON:
			gameLink = "http://www.studio.example/games/construction-crew/";
			break;
		default:
			gameLink = "http://www.studio.example/games/construction-crew/";
			break;
		}
	}

	/// <summary>
	/// Controles the Escape key.
	/// </summary>

	void Update() {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (GameManager.Instance.useSound) {
				SoundManager.Instance ().PlayAudio ("Click");
			}
			switch (gameState) {
			case GameState.MENU:
				switch (MainMenu.Instance().menuState) {
				case MainMenu.MenuState.MAINMENU:
					// Do not show any other pops if the quit is dialog is enabled!
					if (PopUpManager.Instance().popUpState == PopUpManager.PopUpState.NONE) {
						PopUpManager.Instance ().SetPopUp (PopUpManager.PopUpTypes.QUIT);
					} else {
						// Escape closes any popup that is open instead of opening the quit dialog.
						PopUpManager.Instance().SetPopUp(PopUpManager.PopUpTypes.NONE);
					}
					break;
				case MainMenu.MenuState.WORLDMENU:
					MainMenu.Instance().SetMainMenu();
					break;
				case MainMenu.MenuState.LEVELMENU:
					MainMenu.Instance().SetWorldMenu();
					break;
				default:
					break;
				}
				break;
			case GameState.GAME:
				// Escape toggles pause only while the level is paused or playing. Other level
				// states ignore it.
				if (CCLevelController.Instance().levelState == LevelState.PAUSE) {
					CCLevelController.Instance().MakePause(false);
				} else if (CCLevelController.Instance().levelState == LevelState.PLAY) {
					CCLevelController.Instance().MakePause(true);
				}
				break;
			default:
				break;
			}
		}
	}
}
