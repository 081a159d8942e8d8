/// <summary>
/// State of the running level, kept by CCLevelController.
/// </summary>
public enum LevelState {
	PLAY,
	PAUSE,
	COMPLETED,
	GAMEOVER
}
