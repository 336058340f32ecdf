/*
 * Rides a hoverboard. EnterRidingMode, also called when a "Player"-tagged collider enters the
 * trigger, hides the player, shows a dummy, switches camera and music, and puts the board one unit
 * above the player. Each physics step, unless lockedOut, A/D and W/S build turning and forward
 * power, which decay and then rotate and move the board. Space exits when not locked out.
 */
using UnityEngine;

public class RideHoverBoard : MonoBehaviour {

	public GameObject board;
	public GameObject player;
	public GameObject dummyPlayer;
	public CameraManager camManager;
	public bool isRiding = false;
	private float turningPower = 0;
	private float forwardPower = 0;
	public MusicManager musicManager;
	public bool lockedOut = true;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (isRiding && !lockedOut && Input.GetKeyDown(KeyCode.Space)) {
			ExitRidingMode();
		}
	}
	
	void FixedUpdate () {
		if (isRiding) {
			if(lockedOut) {
				return;
			}
			
			if (Input.GetKey(KeyCode.A)) {
				// A/D add ±0.1 per step, and 0.025 is removed toward zero. Holding D from 0 gives
				// 0.075; after release this drops to 0.05, then 0.025, which the dead zone snaps
				// to 0.
				turningPower -= .1f;
			}
			if (Input.GetKey(KeyCode.D)) {
				turningPower += .1f;
			}
			if (turningPower > 0) {
				turningPower -= .025f;
			}
			if (turningPower < 0) {
				turningPower += .025f;
			}
			if (turningPower > -.05f && turningPower < .05f) {
				turningPower = 0f;
			}
			
			if (Input.GetKey(KeyCode.W)) {
				// Engines!
				forwardPower += .2f;
			}
			if (Input.GetKey(KeyCode.S)) {
				// Stopping
				forwardPower -= .4f;
			}
			
			// Gravity
			forwardPower -= .1f;
			// W adds 0.2, S removes 0.4 and 0.1 is lost every step, so holding W nets +0.1 and
			// needs 400 steps to reach the cap of 40.
			if (forwardPower < 0) {
				forwardPower = 0;
			}
			if (forwardPower > 40) {
				forwardPower = 40;
			}
			
			board.transform.Rotate (new Vector3(0, turningPower, 0));
			// The board moves along its right axis, scaled by fixedDeltaTime, so forwardPower acts
			// as units per second.
			board.rigidbody.MovePosition(board.transform.position + board.transform.right * Time.fixedDeltaTime * forwardPower);
			
			if(forwardPower == 0 && turningPower == 0) {
				// If you've lost all of your power, reduce the velocity to 0
				resetMomentum();
			}
		}	// End isRiding
	}
	
	public void EnterRidingMode() {
		musicManager.playTrack(3, true);	// Play track for racing 
		isRiding = true;
		player.SetActive(false);
		dummyPlayer.SetActive(true);
		camManager.switchToRidingCamera();
		board.SetActive(true);
		board.transform.position = player.transform.position;
		board.transform.rotation = player.transform.rotation;
		board.transform.Rotate (new Vector3(0, -90, 0));
		board.transform.position += new Vector3(0, 1f, 0);
		// The hidden player waits at the origin; ExitRidingMode puts it back at the dummy's
		// position.
		player.transform.position = Vector3.zero;
		resetMomentum();
	}
	
	public void ExitRidingMode() {
		musicManager.playTrack (0, true); 	// Resume main theme
		isRiding = false;
		player.SetActive(true);
		dummyPlayer.SetActive(false);
		player.transform.position = dummyPlayer.transform.position;
		camManager.switchToMainCamera();
		board.SetActive(false);
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player") {
			EnterRidingMode();
		}
	}
	
	private void resetMomentum() {
		// A Lerp with t 1 returns the target, so the velocities are set straight to zero.
		board.rigidbody.velocity = Vector3.Lerp (board.rigidbody.velocity, Vector3.zero, 1f);
		board.rigidbody.angularVelocity = Vector3.Lerp (board.rigidbody.angularVelocity, Vector3.zero, 1f);
		forwardPower = 0;
		turningPower = 0;
	}
}
