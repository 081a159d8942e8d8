using UnityEngine;

/// <summary>
/// Holds the level's vehicles and stops them all when the level ends.
/// </summary>
public class CCVehicleController : MonoBehaviour {

	public Rigidbody2D[] vehicles;

	private static CCVehicleController _instance = null;
	public static CCVehicleController Instance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	public void DisableAllVehicles() {
		foreach(Rigidbody2D vehicle in vehicles) {
			vehicle.simulated = false;
		}
	}
}
