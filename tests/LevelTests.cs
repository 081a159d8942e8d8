using UnityEngine;
using Xunit;

public class LevelTests : World
{
	[Fact]
	public void EscapePausesResumesAndPausesAgain()
	{
		Play(1, 1);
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
}
