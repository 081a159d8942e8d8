/*
 * Checks the game manager's saved settings, stars, ads, purchases and store links, and the menu's
 * Escape handling, each test starting from the freshly loaded menu scene. The setters persist
 * their values and Init reads them back, so several tests change a field by hand, call Init again
 * and check which value wins. Ad tests read the show counters on Chartboost and Advertisement.
 * Purchase tests pass hand-built PurchaseEventArgs to ProcessPurchase.
 */
using System;
using System.IO;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class MenuAndSettingsTests : World
{
	[Fact]
	public void EscapeStepsBackThroughTheMenusAndTogglesTheQuitPopUp()
	{
		// The test starts in the level menu by setting the state directly. Each Escape then steps
		// back one menu, and at the main menu it opens the quit pop-up and then closes it.
		MainMenu.Instance().menuState = MainMenu.MenuState.LEVELMENU;
		Escape();
		Assert.Equal(MainMenu.MenuState.WORLDMENU, MainMenu.Instance().menuState);
		Assert.True(Shown("WorldPanel"));
		Escape();
		Assert.Equal(MainMenu.MenuState.MAINMENU, MainMenu.Instance().menuState);
		Assert.True(Shown("MainPanel"));
		Assert.False(Shown("WorldPanel"));
		Escape();
		Assert.True(Shown("QuitPopUp"));
		Escape();
		Assert.False(Shown("QuitPopUp"));
		Assert.Equal(PopUpManager.PopUpState.NONE, PopUpManager.Instance().popUpState);
	}

	[Fact]
	public void TheGameManagerKeepsItsSettingsAcrossFramesAndSceneLoads()
	{
		// The first instance is kept to show that a trip into a level and back keeps the same
		// manager, with only one in the scene.
		GameManager manager = Manager;
		Assert.Equal(Scenes.settingsUrl, manager.url);
		Play(1, 1);
		Application.LoadLevel("MenuScene");
		Frames(2);
		Assert.Same(manager, Manager);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<GameManager>());
		Assert.False(manager.DEBUGMODE);
	}

	[Fact]
	public void InitReadsTheDefaultsThenTheSavedSettings()
	{
		Assert.True(Manager.useSound && Manager.useMusic && Manager.useAds);
		Assert.False(Manager.bonus);
		Assert.Equal(0, Manager.GetStarsInWorld(0));
		Manager.SetSound(false);
		Manager.SetMusic(false);
		Manager.SetBonus(true);
		Manager.SetAd(false);
		// The fields are reset by hand without saving, so only the saved values can turn them off
		// again in Init.
		Manager.useSound = Manager.useMusic = Manager.useAds = true;
		Manager.bonus = false;
		Manager.Init();
		Assert.False(Manager.useSound || Manager.useMusic || Manager.useAds);
		Assert.True(Manager.bonus);
	}

	[Fact]
	public void DebugModeClearsTheSavedDataAndUnlocksEveryStar()
	{
		Manager.SetSound(false);
		// With DEBUGMODE on, Init erases the saved Sound entry and marks all 15 stars in each of
		// the eight worlds.
		Manager.DEBUGMODE = true;
		Manager.Init();
		Assert.Null(PlayerPrefs.GetString("Sound", null));
		for (int world = 0; world < 8; world++)
			Assert.Equal(15, Manager.GetStarsInWorld(world));
	}

	[Fact]
	public void TheAdFreeVersionTurnsAdsOff()
	{
		Manager.adFreeVersion = true;
		Manager.Init();
		Assert.False(Manager.useAds);
	}

	[Fact]
	public void StarsAreSavedPerWorldAndCounted()
	{
		Manager.SetStars(0, 2, true);
		Manager.SetStars(5, 0, true);
		Manager.SetStars(5, 14, true);
		// World index 5 gets two stars, at its first and last level indices, 0 and 14.
		Manager.GetAllStars();
		Assert.True(Manager.GetStars(0, 2));
		Assert.False(Manager.GetStars(0, 3));
		Assert.Equal(1, Manager.GetStarsInWorld(0));
		Assert.Equal(2, Manager.GetStarsInWorld(5));
		Assert.Equal(0, Manager.GetStarsInWorld(6));
		// The saved star keys use the one-based world number, so world index 5 is stored as the
		// 15-entry array World6NewStars.
		Assert.True(PlayerPrefsX.GetBoolArray("World6NewStars", false, 15)[14]);
		// Index 7 is the last world, and index 8 lies past the end and reports a length of 0.
		Assert.Equal(15, Manager.GetWorldLength(7));
		Assert.Equal(0, Manager.GetWorldLength(8));
	}

	[Fact]
	public void NoAdsAndNoBannerWhenAdsAreOff()
	{
		// With ads off, neither ad type is shown, and the level shows no banner either.
		Manager.SetAd(false);
		Play(1, 1);
		Manager.ShowAd(ADTYPE.CHARTBOOST);
		Manager.ShowAd();
		Assert.Equal(0, Chartboost.shown + Advertisement.shown);
		Assert.False(Advertisement.Banner.visible);
	}

	[Fact]
	public void ChartboostShowsOnlyWhenTheWebSettingsAllowIt()
	{
		// Clearing WWWUseChartBoost blocks only the Chartboost call: the default ShowAd still
		// counts one Advertisement show.
		Manager.WWWUseChartBoost = false;
		Manager.ShowAd(ADTYPE.CHARTBOOST);
		Assert.Equal(0, Chartboost.shown);
		Manager.ShowAd();
		Assert.Equal(1, Advertisement.shown);
		Manager.WWWUseChartBoost = true;
		Manager.ShowAd(ADTYPE.CHARTBOOST);
		Assert.Equal(1, Chartboost.shown);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheBannerShowsAtLevelStartOnlyWhereAdmobIsAllowed(bool pAdmob)
	{
		// The banner's visibility after the level's first frame follows the Admob web setting.
		Manager.SetWWWAdmob(pAdmob);
		Play(1, 1);
		Frames(1);
		Assert.Equal(pAdmob, Advertisement.Banner.visible);
	}

	[Fact]
	public void InitLoadsTheWebAdSettingsAndAnUnreadableUrlKeepsTheSavedOnes()
	{
		// The web defaults are already saved after start-up, so WWWUseAdmob holds the string True.
		Assert.Equal("True", PlayerPrefs.GetString("WWWUseAdmob", null));
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "[CHARTBOOST]false\r\n[ADMOB]true\r\n");
		// The settings are served from a temporary file through its file URI, and firstStart is
		// set again before each call to Init.
		Manager.url = new Uri(file).AbsoluteUri;
		Manager.firstStart = true;
		Manager.Init();
		Frames(1);
		// After one frame the file has been read, and deleting it makes the second Init fail to
		// read the URL, which leaves the saved False in place.
		File.Delete(file);
		Assert.False(Manager.WWWUseChartBoost);
		Assert.Equal("False", PlayerPrefs.GetString("WWWUseChartBoost", null));
		Manager.firstStart = true;
		Manager.Init();
		Frames(1);
		Assert.Equal("False", PlayerPrefs.GetString("WWWUseChartBoost", null));
	}

	[Fact]
	public void TheStoreDeclinesAdFreeAndOnlyAPaidAdFreePurchaseTurnsAdsOff()
	{
		// BuyAdFree alone leaves ads on, and so does a purchase with another product id. Only
		// kProductIDNonConsumable turns ads off, saving False under TestSettings.
		Manager.BuyAdFree();
		Assert.True(Manager.useAds);
		Manager.ProcessPurchase(new PurchaseEventArgs(new Product("coins")));
		Assert.True(Manager.useAds);
		Manager.ProcessPurchase(new PurchaseEventArgs(new Product(GameManager.kProductIDNonConsumable)));
		Assert.False(Manager.useAds);
		Assert.Equal("False", PlayerPrefs.GetString("TestSettings", null));
	}

	[Theory]
	[InlineData(RuntimePlatform.IPhonePlayer, "RestorePurchases continuing: True")]
	[InlineData(RuntimePlatform.LinuxPlayer, "Not supported on this platform")]
	public void RestorePurchasesRestoresOnlyOnApplePlatforms(RuntimePlatform pPlatform, string pLogged)
	{
		// The platform decides what is logged. Console output is captured in a StringWriter, and
		// the old writer is restored before the assertion so later output is not lost.
		Application.platform = pPlatform;
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		Manager.RestorePurchases();
		Console.SetOut(console);
		Assert.Contains(pLogged, log.ToString());
	}

	[Theory]
	[InlineData(STORE.PLAY, "https://play.google.com/store/apps/details?id=com.example.constructioncrew", -1)]
	[InlineData(STORE.SLIDEME, "http://slideme.org/application/construction-crew", -1)]
	[InlineData(STORE.IOS, "http://www.studio.example/games/construction-crew/", 60)]
	public void TheStoreSetsTheGameLink(STORE pStore, string pLink, int pFrameRate)
	{
		// targetFrameRate is reset to -1 first, so the cases that leave it alone can be told from
		// the iOS case, which sets it to 60. Start is sent directly to run the store setup again.
		Application.targetFrameRate = -1;
		Manager.store = pStore;
		Engine.Send(Manager, "Start");
		Assert.Equal(pLink, Manager.gameLink);
		Assert.Equal(pFrameRate, Application.targetFrameRate);
	}
}
