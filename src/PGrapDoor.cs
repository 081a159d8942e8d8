/*
 * Slides a door body horizontally between its starting x and x + width. While the button reported
 * through OnButton is held, it eases toward the open end; otherwise it eases back toward the
 * start. The motion is an exponential ease that covers a fixed fraction of the remaining gap each
 * physics step, so it slows near the target.
 */
using UnityEngine;

public class PGrapDoor : MonoBehaviour, IButton {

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

	public void OnButton(bool pDown)
	{
		button = pDown;
	}

	// Use this for initialization
	void Awake () {

		grapDoorState = GrapDoorState.CLOSE;
		// Despite the names, both ends are x positions; a negative width opens the door to the
		// left.
		startHeight = elevator.GetComponent<Rigidbody2D>().transform.position.x;
		endHeight = elevator.GetComponent<Rigidbody2D>().transform.position.x + width;
	}


	// Use this for initialization
	void Start () {
	}
	
	
	// Update is called once per frame
	void FixedUpdate () {
		if(!button) {
			grapDoorState = GrapDoorState.CLOSE;
		}
		else {
			grapDoorState = GrapDoorState.OPEN;
		}
		
		Vector3 tempPos = elevator.GetComponent<Rigidbody2D>().transform.position;
		// The WAIT case is never reached, because the lines above always set CLOSE or OPEN.
		switch(grapDoorState)
		{
			case GrapDoorState.WAIT:
				break;
			case GrapDoorState.CLOSE:
				tempPos.x = startHeight;
				break;
			case GrapDoorState.OPEN:
				tempPos.x = endHeight;
				break;
			default:
				break;
		}
		Vector3 pos = elevator.GetComponent<Rigidbody2D>().transform.position;
		// For example, with a 0.02 s fixed step and speedFactor 1, each step covers 2% of the gap,
		// so a 1-unit gap shrinks to 0.98. Vector3.Lerp clamps t at 1, so when deltaTime ×
		// speedFactor is 1 or more, the door jumps straight to the target.
		pos = Vector3.Lerp(pos, tempPos, Time.deltaTime * speedFactor);
		elevator.GetComponent<Rigidbody2D>().MovePosition(pos);
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawLine(transform.position + Vector3.up * .5f, transform.position + Vector3.right * width + Vector3.up * .5f);
	}
}
