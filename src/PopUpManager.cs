using UnityEngine;

/// <summary>
/// The menu scene's popups; the quit popup is the only one.
/// </summary>
public class PopUpManager : MonoBehaviour {

	public enum PopUpState { NONE, QUIT }

	public enum PopUpTypes { NONE, QUIT }

	public PopUpState popUpState = PopUpState.NONE;

	public GameObject quitPopUp;

	private static PopUpManager _instance = null;
	public static PopUpManager Instance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	public void SetPopUp(PopUpTypes pType) {
		quitPopUp.SetActive(pType == PopUpTypes.QUIT);
		if(pType == PopUpTypes.QUIT) {
			popUpState = PopUpState.QUIT;
		}
		else {
			popUpState = PopUpState.NONE;
		}
	}
}
