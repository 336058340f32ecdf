/*
 * Moves a platform by a fixed step every physics tick and carries the player by the same step
 * while the player is inside its trigger. Every reverseSeconds the step is negated, and each time
 * it turns back to forward the platform snaps to its starting local position, so error from
 * repeated steps cannot add up over cycles. Both update methods also write frame timing to
 * DebugText.
 */
using UnityEngine;
using UnityEngine.UI;

public class Move : MonoBehaviour 
{
	public Collider collider1;
	public Collider collider2;
	public Text debugTextView;
	public GameObject player;
	
	public Vector3 boardMovement;
	public int reverseSeconds;
	
	
	private int count   			= 0;
	
	private bool forward 			= true;
	private bool isRiding			= false;
	
	private Vector3 startingPosition;
	
	void Start()
	{
		//The amount of movement must be multiplied by the physics' update interval.
		//This makes it framerate independant.
		boardMovement *=Time.fixedDeltaTime;
		// The first flip comes after reverseSeconds and then repeats at that interval; for
		// example, 4 gives flips at 4, 8 and 12 seconds.
		InvokeRepeating("ReverseDirection",reverseSeconds,reverseSeconds);
		startingPosition = transform.localPosition;
	}
	
	void Update()
	{
			DebugText.setText("[Debug 0] Move.Update()... Time.deltaTime = "+Time.deltaTime+", Time.smoothDeltaTime = "+Time.smoothDeltaTime+", Time.fixedDeltaTime = "+Time.fixedDeltaTime);
	}
	
	void FixedUpdate () 
	{
		transform.position += boardMovement;
		
		if(player.activeSelf==false){
			isRiding = false;
		}
		
		if(isRiding)
		{
			player.transform.position += boardMovement;
		}
		
		DebugText.setText2("[Debug 1] Move.FixedUpdate()... Time.deltaTime = "+Time.deltaTime+", Time.smoothDeltaTime = "+Time.smoothDeltaTime+", Time.fixedDeltaTime = "+Time.fixedDeltaTime);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			isRiding = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			isRiding = false;
		}
	}
	
	void ReverseDirection()
	{
		boardMovement *= -1;
		forward = !forward;
		
		if(forward == true) {
			transform.localPosition = startingPosition;
		}
	}
}
