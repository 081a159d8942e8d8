/*
 * Moves a platform body vertically between two heights that Awake derives from the signed height.
 * Each FixedUpdate acts by elevatorType. AUTOMATIC shuttles endlessly, resting for waitingTime at
 * each end through the WaitUp and WaitDown coroutines. UPNDOWN shuttles the same way, but only
 * while the button is held. ONEDIRECTION moves away from its placed position while the button is
 * held and returns when it is released. OnButton, from IButton, stores the pressed state, and a
 * child Signal shows activity.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PElevator : MonoBehaviour, IButton {

	[PreFabOverride]
	public ElevatorType elevatorType;
	[PreFabOverride][SerializeField]
	private float height;
	public GameObject elevator;
	
	public bool automatic;
	
	public enum ElevatorType { AUTOMATIC = 0, ONEDIRECTION = 1, UPNDOWN = 2 }

	public enum ElevatorState { UP = 1, DOWN = 2, WAIT = 3 }

	/// <summary>
	/// This initial value is always overwritten in Awake.
	/// </summary>
	ElevatorState elevatorState = ElevatorState.UP;

	// Elevator start position
	private float startHeight;
	private float endHeight;
	private bool button;

	public float waitingTime = 2.0f;

	public float speedFactor = 1;

	private Signal signal;

	public void OnButton(bool pDown)
	{
		button = pDown;
	}

	// Use this for initialization
	void Awake () {

		// startHeight always stays at or below endHeight. For example, with height -3 at y 10,
		// endHeight is 10 and startHeight is 7, and the elevator begins moving DOWN.
		if (height > 0)
		{
			elevatorState = ElevatorState.UP;
			startHeight = elevator.GetComponent<Rigidbody2D>().transform.position.y;
			endHeight = elevator.GetComponent<Rigidbody2D>().transform.position.y + height;
		}

		if (height <= 0)
		{
			elevatorState = ElevatorState.DOWN;
			endHeight = elevator.GetComponent<Rigidbody2D>().transform.position.y;
			startHeight = elevator.GetComponent<Rigidbody2D>().transform.position.y + height;
		}

		// A child Signal is required; FixedUpdate calls it on every path except unhandled types.
		signal = gameObject.GetComponentInChildren<Signal>();
	}

	#region IButton implementation

	public void OnPlatform (int pPlatformID, bool pActive)
	{

	}

	#endregion

	// Use this for initialization
	void Start () {

	}
	
	
	// Update is called once per frame
	void FixedUpdate () {
		switch(elevatorType)
		{
			case ElevatorType.AUTOMATIC:
				signal.SetSignal(true);
				switch(elevatorState)
				{
					case ElevatorState.UP:
						// The step is speedFactor units per second; a step that would pass
						// endHeight is clamped exactly onto it.
						Vector3 tempUp = elevator.GetComponent<Rigidbody2D>().transform.position + Vector3.up * Time.deltaTime * speedFactor;
						if(tempUp.y > endHeight)
						{
							Vector3 v = elevator.GetComponent<Rigidbody2D>().transform.position;
							v.y = endHeight;
							elevator.GetComponent<Rigidbody2D>().MovePosition(v);
							// WAIT has no case in the switch, so the body holds still until the
							// coroutine sets the next direction.
							elevatorState = ElevatorState.WAIT;
							StartCoroutine(WaitUp());
						}
						else
						{
							elevator.GetComponent<Rigidbody2D>().MovePosition(tempUp);
						}
						break;
					case ElevatorState.DOWN:
						Vector3 tempDown = elevator.GetComponent<Rigidbody2D>().transform.position - Vector3.up * Time.deltaTime * speedFactor;
						if(tempDown.y < startHeight)
						{
							Vector3 v = elevator.GetComponent<Rigidbody2D>().transform.position;
							v.y = startHeight;
							elevator.GetComponent<Rigidbody2D>().MovePosition(v);
							elevatorState = ElevatorState.WAIT;
							StartCoroutine(WaitDown());
						}
						else
						{
							elevator.GetComponent<Rigidbody2D>().MovePosition(tempDown);
						}
						break;
					default:
						break;
				}
				break;
			case ElevatorType.UPNDOWN:
				// Releasing the button freezes the elevator where it is, but a running wait
				// coroutine still flips the direction.
				if(button) {
					signal.SetSignal(true);
					switch(elevatorState)
					{
						case ElevatorState.UP:
							elevator.GetComponent<Rigidbody2D>().MovePosition(elevator.GetComponent<Rigidbody2D>().transform.position + Vector3.up * Time.deltaTime * speedFactor);
							if(elevator.GetComponent<Rigidbody2D>().transform.position.y > endHeight)
							{
								Vector3 v = elevator.GetComponent<Rigidbody2D>().transform.position;
								v.y = endHeight;
								elevator.GetComponent<Rigidbody2D>().MovePosition(v);
								elevatorState = ElevatorState.WAIT;
								StartCoroutine(WaitUp());
							}
							break;
						case ElevatorState.DOWN:
							elevator.GetComponent<Rigidbody2D>().MovePosition(elevator.GetComponent<Rigidbody2D>().transform.position - Vector3.up * Time.deltaTime * speedFactor);
							if(elevator.GetComponent<Rigidbody2D>().transform.position.y < startHeight)
							{
								Vector3 v = elevator.GetComponent<Rigidbody2D>().transform.position;
								v.y = startHeight;
								elevator.GetComponent<Rigidbody2D>().MovePosition(v);
								elevatorState = ElevatorState.WAIT;
								StartCoroutine(WaitDown());
							}
							break;
						default:
							break;
					}
				}
				else {
					signal.SetSignal(false);
				}
				break;
			case ElevatorType.ONEDIRECTION:
				// Pressing always drives toward the end away from the placed y, and releasing
				// always drives back to it. With positive height that means UP to y + height; with
				// negative height, DOWN to y + height.
				if(height > 0) {
					if(button) {
						elevatorState = ElevatorState.UP;
					}
					else {
						elevatorState = ElevatorState.DOWN;
					}
				}
				else {
					if(button) {
						elevatorState = ElevatorState.DOWN;
					}
					else {
						elevatorState = ElevatorState.UP;
					}
				}
				
				switch(elevatorState)
				{
					case ElevatorState.UP:
						Vector3 tempUp = elevator.GetComponent<Rigidbody2D>().transform.position + Vector3.up * Time.deltaTime * speedFactor;
						// Here the signal is on only while the elevator is actually moving, and it
						// turns off once the elevator is clamped at either end.
						if(tempUp.y < endHeight)
						{
							signal.SetSignal(true);
							elevator.GetComponent<Rigidbody2D>().MovePosition(tempUp);
						}
						else
						{
							Vector3 v = elevator.GetComponent<Rigidbody2D>().transform.position;
							v.y = endHeight;
							elevator.GetComponent<Rigidbody2D>().MovePosition(v);
							signal.SetSignal(false);
						}
						break;
					case ElevatorState.DOWN:
						Vector3 tempDown = elevator.GetComponent<Rigidbody2D>().transform.position - Vector3.up * Time.deltaTime * speedFactor;
						if(tempDown.y > startHeight)
						{
							signal.SetSignal(true);
							elevator.GetComponent<Rigidbody2D>().MovePosition(tempDown);
						}
						else
						{
							Vector3 v = elevator.GetComponent<Rigidbody2D>().transform.position;
							v.y = startHeight;
							elevator.GetComponent<Rigidbody2D>().MovePosition(v);
							signal.SetSignal(false);
						}
						break;
					default:
						break;
				}
				break;
			default:
				break;
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		// Draws the travel span in the editor.
		Gizmos.DrawLine(transform.position, transform.position + Vector3.up * height);
	}

	/// <summary>
	/// After resting at the top, the elevator heads down; WaitDown mirrors this for the bottom.
	/// </summary>
	IEnumerator WaitUp()
	{
		yield return new WaitForSeconds(waitingTime);
		elevatorState = ElevatorState.DOWN;
	}

	IEnumerator WaitDown()
	{
		yield return new WaitForSeconds(waitingTime);
		elevatorState = ElevatorState.UP;
	}
}
