/*
 * Sends the spider's NavMeshAgent round the movePoints in a loop, moving on to the next point
 * whenever it comes within targetThresholdDistance of its destination. Difficulty adds to the
 * agent's speed once at start, and touching the player calls Die on the DeathController.
 */
using UnityEngine;

public class SpiderAI : MonoBehaviour
{
	public Transform[] movePoints;
	public int startingPosition;
	private int currentPosition;
	
	private NavMeshAgent agent;
	private Death deathController;

	public float targetThresholdDistance = 3f; //How close to the target must we get to substantiate pursuit
	
	void Start ()
	{
		//Initial Target
		currentPosition = startingPosition;
		//Get Components
		agent = GetComponent<NavMeshAgent> ();
		deathController = GameObject.Find ("DeathController").GetComponent<Death> ();
		//Attach to first target
		agent.SetDestination (movePoints[nextPosition()].position);
		animation.wrapMode = WrapMode.Loop;

		
		//Increase the difficulty be changing the agent's speed
		switch(GlobalVars.difficultySetting)
		{
		case(GlobalVars.DifficultySetting.NORMAL):
			agent.speed = agent.speed;
			break;
		case(GlobalVars.DifficultySetting.HARD):
			agent.speed += 3;
			break;
		case(GlobalVars.DifficultySetting.VERY_HARD):
			agent.speed += 5;
			break;
		case(GlobalVars.DifficultySetting.EVIL):
			agent.speed += 10;
			break;
		}
	}
	
	void Update ()
	{
		float distance = Vector3.Distance (transform.position, agent.destination);
		if (distance < targetThresholdDistance) {
			agent.SetDestination (movePoints[nextPosition()].position);
		}
	}
	
	//Find the next index in the movePoints (targets) array
	private int nextPosition ()
	{
		currentPosition++;
		// Wraps the index back to the start; for example, with four points, 3 becomes 4 and then 4
		// modulo 4 gives 0.
		currentPosition %= movePoints.Length;
		return currentPosition;
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player") {
			deathController.Die ();
		}
	}
}
