using UnityEngine;

/// <summary>
/// Lamp beside a lift or door that shows on while it runs.
/// </summary>
public class Signal : MonoBehaviour {

	private tk2dSprite lamp;

	void Awake () {
		lamp = GetComponent<tk2dSprite>();
	}

	public void SetSignal(bool pOn) {
		if(pOn) {
			lamp.SetSprite("Signal/On");
		}
		else {
			lamp.SetSprite("Signal/Off");
		}
	}
}
