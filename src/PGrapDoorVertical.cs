/*
 * Vertical counterpart of the sliding door: the body eases between its starting y and y + width.
 * It moves up toward the open end while the button is held and back toward the start when
 * released. A child Signal mirrors the button state.
 */
using UnityEngine;

public class PGrapDoorVertical : MonoBehaviour, IButton {

	[PreFabOverride][SerializeField]
	private float width;

	public enum GrapDoorState { CLOSE = 1, OPEN = 2, WAIT = 3 }

	GrapDoorState grapDoorState = GrapDoorState.WAIT;

	public GameObject elevator;
	
	public bool automatic;

	// Elevator start position
	private float startHeight;
	private float endHeight;
	private bool button;

	public float speedFactor = 1;
	private Signal signal;

	public void OnButton(bool pDown)
	{
		button = pDown;
	}

	// Use this for initialization
	void Awake () {

		grapDoorState = GrapDoorState.CLOSE;
		startHeight = elevator.GetComponent<Rigidbody2D>().transform.position.y;
		// A negative width makes the door open downward.
		endHeight = elevator.GetComponent<Rigidbody2D>().transform.position.y + width;
		
		// A child Signal is required, since FixedUpdate calls it every step.
		signal = gameObject.GetComponentInChildren<Signal>();
	}


	// Use this for initialization
	void Start () {
	}
	
	
	// Update is called once per frame
	void FixedUpdate () {
		// The signal follows the button immediately, even while the door is still travelling.
		if(!button) {
			signal.SetSignal(false);
			grapDoorState = GrapDoorState.CLOSE;
		}
		else {
			signal.SetSignal(true);
			grapDoorState = GrapDoorState.OPEN;
		}
		
		Vector3 tempPos = elevator.GetComponent<Rigidbody2D>().transform.position;
		switch(grapDoorState)
		{
			case GrapDoorState.WAIT:
				break;
			case GrapDoorState.CLOSE:
				tempPos.y = startHeight;
				break;
			case GrapDoorState.OPEN:
				tempPos.y = endHeight;
				break;
			default:
				break;
		}
		Vector3 pos = elevator.GetComponent<Rigidbody2D>().transform.position;
		// The door moves a deltaTime × speedFactor fraction of the remaining distance, so it
		// approaches the target without a hard stop; a t of 1 or more is clamped and lands on the
		// target at once.
		pos = Vector3.Lerp(pos, tempPos, Time.deltaTime * speedFactor);
		elevator.GetComponent<Rigidbody2D>().MovePosition(pos);
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		// Shows the opening span above the object in the editor.
		Gizmos.DrawLine(transform.position, transform.position + Vector3.up * width);
	}
}
