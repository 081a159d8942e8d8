/*
 * Drives levels through the shared World harness and checks the level controller's states,
 * pausing, the delayed finish and game-over windows, ads on completion, and the Next, Repeat and
 * Menu buttons. Each test starts in the menu scene and loads a level with Play, which also runs
 * one frame. Time then advances in frames at 60 per second. The one-second delays are checked from
 * both sides: 0.9 s is 54 frames, and the next 0.2 s brings the total to 66 frames, or 1.1 s.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LevelTests : World
{
	[Fact]
	public void EscapePausesResumesAndPausesAgain()
	{
		Play(1, 1);
		// Escape runs one frame after the key press, so the new state can be read at once, and a
		// timeScale of 0 shows that the pause froze the clock.
		Escape();
		Assert.Equal(LevelState.PAUSE, Level.levelState);
		Assert.True(Shown("PauseWindow"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("GUIPanel"));
		Escape();
		Assert.Equal(LevelState.PLAY, Level.levelState);
		Assert.False(Shown("PauseWindow"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("GUIPanel"));
		Escape();
		Assert.Equal(LevelState.PAUSE, Level.levelState);
	}

	[Fact]
	public void BreakingTheGoalBrickCompletesTheLevelAndTheFinishComesAfterOneSecond()
	{
		Play(1, 3);
		// The first speed-3 hit leaves the level in PLAY and the second completes it.
		Hit(3);
		Assert.Equal(LevelState.PLAY, Level.levelState);
		Hit(3);
		Assert.Equal(LevelState.COMPLETED, Level.levelState);
		// Stars are indexed from zero while worlds and levels are numbered from one, so world 1,
		// level 3 is GetStars(0, 2).
		Assert.True(Manager.GetStars(0, 2));
		Assert.Equal(1, Manager.GetStarsInWorld(0));
		Assert.False(Find<Rigidbody2D>("Vehicle").simulated);
		Assert.Null(Find<CCCamera>("Camera").followPoint);
		Assert.False(Shown("GUIPanel"));
		// After 54 frames there is still no window or sound. After 12 more both have appeared, and
		// two further seconds show that Success plays only once.
		Seconds(0.9f);
		Assert.False(Shown("FinishWindow"));
		Assert.Equal(0, Played("Success"));
		Seconds(0.2f);
		Assert.True(Shown("FinishWindow"));
		Assert.Equal(1, Played("Success"));
		Seconds(2);
		Assert.Equal(1, Played("Success"));
	}

	[Fact]
	public void FailingShowsTheGameOverWindowAndFailSoundAfterOneSecond()
	{
		Play(1, 1);
		// The failure path is called directly, with no hit involved.
		Level.LevelFailed();
		Assert.Equal(LevelState.GAMEOVER, Level.levelState);
		Assert.False(Shown("GUIPanel"));
		Seconds(0.9f);
		Assert.False(Shown("GameOverWindow"));
		Seconds(0.2f);
		Assert.True(Shown("GameOverWindow"));
		Assert.Equal(1, Played("Fail"));
	}

	// World 1 shows an ad on its odd levels from 3 on, the other worlds on their even levels.
	[Theory]
	[InlineData(1, 1, 0)]
	[InlineData(1, 3, 1)]
	[InlineData(1, 4, 0)]
	[InlineData(2, 2, 1)]
	[InlineData(2, 3, 0)]
	public void CompletionShowsAnAdByWorldAndLevel(int pWorld, int pLevel, int pAds)
	{
		Play(pWorld, pLevel);
		Level.LevelCompleted();
		Seconds(1.1f);
		// The counters of both ad networks are added, so a case passes whichever of the two shows
		// the ad.
		Assert.Equal(pAds, Chartboost.shown + Advertisement.shown);
	}

	[Fact]
	public void NextLoadsTheFollowingLevel()
	{
		Play(2, 14);
		// A single speed-6 hit completes world 2, level 14, and 66 frames later the finish window
		// is up for the Next tap.
		Hit(6);
		Seconds(1.1f);
		Tap("Next");
		// Tap runs no frame itself, so one frame is stepped before checking that the panel is
		// gone. The new scene is loaded after a further 30 frames.
		Frames(1);
		Assert.False(Shown("GUIPanel"));
		Seconds(0.5f);
		Assert.Equal("World_2_Level_15", Application.loadedLevelName);
		Assert.Equal(LevelState.PLAY, Level.levelState);
		// Level 15, at index 14, has no star yet.
		Assert.False(Manager.GetStars(1, 14));
	}

	[Theory]
	[InlineData(15, false)]
	[InlineData(3, true)]
	public void NextAfterTheLastOrABonusLevelOpensTheWorldMenu(int pLevel, bool pBonus)
	{
		Play(1, pLevel);
		// The bonus flag is set after loading, and the star check shows the result: a bonus
		// completion records no star, while the last level, 15, records one.
		Manager.isBonusLevel = pBonus;
		Hit(6);
		Assert.Equal(!pBonus, Manager.GetStars(0, pLevel - 1));
		Seconds(1.1f);
		Tap("Next");
		Seconds(0.5f);
		Assert.Equal("MenuScene", Application.loadedLevelName);
		// Both cases return to the world menu, with the bonus and back-to-world flags cleared and
		// the manager back in the MENU state.
		Assert.Equal(MainMenu.MenuState.WORLDMENU, MainMenu.Instance().menuState);
		Assert.True(Shown("WorldPanel"));
		Assert.False(Manager.isBonusLevel);
		Assert.False(Manager.backToWorldMenu);
		Assert.Equal(GameManager.GameState.MENU, Manager.gameState);
	}

	[Fact]
	public void RepeatReloadsTheLevelAndMenuShowsAChartboostAdAndLoadsTheMenu()
	{
		Play(1, 1);
		// This reference is kept to show that Repeat builds a new controller instance.
		CCLevelController first = Level;
		Escape();
		Tap("Repeat");
		Seconds(0.5f);
		Assert.Equal("World_1_Level_1", Application.loadedLevelName);
		Assert.NotSame(first, Level);
		// Repeat was tapped while paused, yet the reloaded level runs at full speed.
		Assert.Equal(1, Time.timeScale);
		Escape();
		Tap("Menu");
		// The Chartboost ad is counted as soon as Menu is tapped, before any frame runs.
		Assert.Equal(1, Chartboost.shown);
		Seconds(0.5f);
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Assert.Equal(MainMenu.MenuState.MAINMENU, MainMenu.Instance().menuState);
	}
}
