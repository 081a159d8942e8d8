/// <summary>
/// The store a build is made for; GameManager sets the game link from it.
/// </summary>
public enum STORE {
	PLAY,
	YANDEX,
	SLIDEME,
	SAMSUNG,
	TSTORE,
	IOS,
	OPERA,
	MOBANGO,
	AMAZON
}
