/// <summary>
/// Ad networks for GameManager.ShowAd; RANDOM picks one of the first two.
/// </summary>
public enum ADTYPE {
	CHARTBOOST,
	UNITY,
	RANDOM
}
