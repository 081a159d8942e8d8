/// <summary>
/// The level windows that CCPopupManager shows; NONE hides them all.
/// </summary>
public enum PopUpType {
	NONE,
	PAUSE,
	FINISH,
	GAMEOVER
}
