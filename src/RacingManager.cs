/*
 * Runs a checkpoint race between the player's hoverboard and a horse. Start activates the normal
 * or hard checkpoint set by difficulty and turns its children into the hidden targets array.
 * BeginRace places both racers and starts a 3-tick countdown; startRace then gives the horse speed
 * and unlocks the board. While RACING, Update ranks the racers, advances the player's checkpoint
 * and ends the race. exitRace runs 2 seconds after a win or loss and resets the horse and targets.
 */
using UnityEngine;
using UnityEngine.UI;

public class RacingManager : MonoBehaviour {

	public GameObject[] targets;
	public GameObject normalTargets;
	public GameObject hardTargets;
	public GameObject startingPos;
	public GameObject startingLine;
	public GameObject startingLineHorse;
	public GameObject startingLinePlayer;
	public GameObject player;
	public Text raceStatus;
	public Color winColour;
	public Color loseColour;
	public CountdownTimer timer;
	public HorseAI horseAI;
	public RideHoverBoard vehicle;
	public QuestManager questManager;
	public Death deathController;
	private int nextPlayerCheckpoint = 0;
	/// <summary>
	/// Update acts only in RACING, so STARTING (the countdown), WON and LOST leave the race frozen.
	/// </summary>
	public RACE_STATE raceState = RACE_STATE.NOT_RACING;
	
	public enum RACE_STATE {NOT_RACING, STARTING, RACING, WON, LOST}
	
	// Use this for initialization
	void Start () {
		switch (GlobalVars.difficultySetting) {
		case GlobalVars.DifficultySetting.NORMAL:
			normalTargets.SetActive(true);
			convertTargets(normalTargets.GetComponentsInChildren<Transform>());
			break;
		case GlobalVars.DifficultySetting.HARD:
			normalTargets.SetActive(true);
			convertTargets(normalTargets.GetComponentsInChildren<Transform>());
			break;
		case GlobalVars.DifficultySetting.VERY_HARD:
			hardTargets.SetActive(true);
			convertTargets(hardTargets.GetComponentsInChildren<Transform>());
			break;
		case GlobalVars.DifficultySetting.EVIL:
			hardTargets.SetActive(true);
			convertTargets(hardTargets.GetComponentsInChildren<Transform>());
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		switch (raceState) {
		case RACE_STATE.RACING:
			
			// The player's distance is measured from the vehicle to its next target; the horse's
			// is measured to its own nextLocation.
			float playerDistFromCheckpoint = Vector3.Distance (targets [nextPlayerCheckpoint].transform.position, vehicle.transform.position);
			float horseDistFromCheckpoint = Vector3.Distance (horseAI.transform.position, horseAI.nextLocation);
			
			// Ranking compares checkpoint indices first; a tie is broken by distance. With both at
			// index 2, the player 5 units away and the horse 9 units away, the result is "1st";
			// equal distances give "2nd".
			if (nextPlayerCheckpoint < horseAI.nextLocationIndex) {
				// Horse is AHEAD, REGARDLESS of distance
				raceStatus.text = "2nd";
			} else if (nextPlayerCheckpoint == horseAI.nextLocationIndex) {
				// Horse is on the same checkpoint as Player... DECIDE who's in front!
				if (playerDistFromCheckpoint < horseDistFromCheckpoint) {
					raceStatus.text = "1st";
				} else {
					raceStatus.text = "2nd";
				}
			} else if (nextPlayerCheckpoint > horseAI.nextLocationIndex) {
				// Player is AHEAD REGARDLESS of distance
				raceStatus.text = "1st";
			}
			
			// Finally take all that toils away to update 1st/2nd
			if (raceStatus.text == "1st") {
				raceStatus.color = winColour;
			} else {
				raceStatus.color = loseColour;
			}
			
			// Only the next checkpoint is active; coming within 7 units hides it and shows the
			// following one.
			if (playerDistFromCheckpoint < 7f) {
				// Checkpoint hit! Update and move to the next
				targets [nextPlayerCheckpoint].SetActive (false);
				nextPlayerCheckpoint++;
				// Passing the last target wins, and the return skips the horse's finish check, so
				// a same-frame finish goes to the player.
				if (nextPlayerCheckpoint == targets.Length) {
					raceState = RACE_STATE.WON;
					winRace ();
					return;
				} else {
					targets [nextPlayerCheckpoint].SetActive (true);
				}
			}
			
			// The horse finishes by nearing the last target, whatever its nextLocationIndex.
			float HorseDistFromFinish = Vector3.Distance (horseAI.gameObject.transform.position, targets [targets.Length - 1].transform.position);
			if (HorseDistFromFinish < 7f) {
				// The Horse has won displaying that you 2nd
				raceState = RACE_STATE.LOST;
				raceStatus.text = "2nd";
				raceStatus.color = loseColour;
				loseRace ();
			}
			
			break;
		}	// End switch
	}
	
	public void BeginRace() {
		// STARTING keeps Update idle during the countdown, and horseSpeed 0 holds the horse on the
		// line. The 3-second Invoke matches the 3 countdown ticks.
		raceState = RACE_STATE.STARTING;
		raceStatus.gameObject.SetActive (true);
		raceStatus.text = "2nd";
		raceStatus.color = loseColour;
		targets [0].SetActive (true);
		horseAI.gameObject.transform.position = startingLineHorse.transform.position;
		horseAI.horsePathLocations = targets;
		horseAI.nextLocationIndex = 0;
		horseAI.nextLocation = targets [0].transform.position;
		horseAI.gameObject.transform.LookAt (targets [0].transform.position);
		horseAI.horseSpeed = 0;
		
		vehicle.EnterRidingMode ();
		vehicle.transform.position = startingLinePlayer.transform.position;
		vehicle.transform.LookAt (targets [0].transform.position);
		// Turns -90 about Y after facing the first target, the same offset EnterRidingMode gives
		// the board.
		vehicle.transform.Rotate (new Vector3 (0, -90, 0));
		
		timer.gameObject.SetActive (true);
		timer.startingTicks = 3;
		timer.StartCountdown ();
		
		Invoke ("startRace", 3f);
	}   // End BeginRace()
	
	private void startRace() {
		raceState = RACE_STATE.RACING;
		timer.gameObject.SetActive (false);
		// Unlocking enables steering and the Space exit in RideHoverBoard.
		vehicle.lockedOut = false;
		
		// Depending on the difficulty, set the horse to run fast/slower/faster/even faster
		switch (GlobalVars.difficultySetting) {
		case GlobalVars.DifficultySetting.NORMAL:
			horseAI.horseSpeed = 20;
			break;
		case GlobalVars.DifficultySetting.HARD:
			horseAI.horseSpeed = 23;
			break;
		case GlobalVars.DifficultySetting.VERY_HARD:
			horseAI.horseSpeed = 25;
			break;
		case GlobalVars.DifficultySetting.EVIL:
			horseAI.horseSpeed = 25;
			break;
		}
	}   // End startRace()
	
	private void winRace() {
		Debug.Log ("Win");
		vehicle.lockedOut = true;
		// Locks the board at once; the exit waits 2 seconds so the result stays on screen.
		Invoke ("exitRace", 2f);
	}   // End winRace()
	
	private void loseRace() {
		Debug.Log ("Lose");
		vehicle.lockedOut = true;
		Invoke ("exitRace", 2f);
	}   // End loseRace()
	
	private void exitRace() {
		vehicle.ExitRidingMode ();
		
		// A loss resets raceState to NOT_RACING; a win leaves it at WON.
		if (raceState == RACE_STATE.LOST) {
			deathController.Die();
			raceState = RACE_STATE.NOT_RACING;
		} else {
			// WIN!
			Point point = player.AddComponent<Point>();
			point.value = "lvl up!";
			point.UseColour (Color.red);
			
			questManager.changeImageToTick (6);	
		}
		
		nextPlayerCheckpoint = 0;
		// The horse returns to its default path and aims at that path's first point.
		horseAI.horsePathLocations = horseAI.defaultHorsePathLocations;
		horseAI.nextLocationIndex = 0;
		horseAI.nextLocation = horseAI.horsePathLocations[0].transform.position; // Pick Start as target position
		horseAI.gameObject.transform.LookAt (horseAI.horsePathLocations[0].transform.position);
		
		foreach (GameObject target in targets) {
			target.SetActive (false);
		}
		raceStatus.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// The first Transform from GetComponentsInChildren is treated as the container and skipped, so
	/// the array is one shorter. A container with 5 children gives 6 transforms and 5 hidden
	/// targets.
	/// </summary>
	private void convertTargets(Transform[] dirtyTargets) {
		targets = new GameObject[dirtyTargets.Length-1];
		bool container = false;
		int index = 0;
		
		foreach (Transform target in dirtyTargets) {
			if (!container) {
				container = true;
			} else {
				targets[index] = target.gameObject;
				targets[index].SetActive(false);
				index++;
			}
		}
	}
}
