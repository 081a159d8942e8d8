using UnityEngine;

/// <summary>
/// Level camera that follows its follow point until that is removed.
/// </summary>
public class CCCamera : MonoBehaviour {

	public Transform followPoint;

	private static CCCamera _instance = null;
	public static CCCamera Instance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	void LateUpdate () {
		if(followPoint != null) {
			transform.position = new Vector3(followPoint.position.x, followPoint.position.y, transform.position.z);
		}
	}

	public void RemoveFollowPoint() {
		followPoint = null;
	}
}
