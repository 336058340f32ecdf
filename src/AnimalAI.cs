using UnityEngine;

/// <summary>
/// Moves between Idle, Roaming, Herded and Spooked depending on the player's distance. Crossing the
/// pen gate captures it once and scores.
/// </summary>
public class AnimalAI : MonoBehaviour {
	
	private GameObject player;			// The player character
	private GameObject scoreManagerGameObject;
	
	// These are the settings that are values will be set based on difficulty.
	//  These default number can be changed to test stuff, this being a good benchmark
	public float nextMinDistanceWhenSpooked;
	public float spookThresholdDistance;
	public int spookSpeed;
	public int spookDurationSeconds;
	
	public float herdedThresholdDistance;
	public int herdedSpeed;
	
	public int roamSpeed;
	public float roamAreaThreshold;
	
	public int idleDurationSeconds;
	
	private Vector3 herdingTarget;
	private NavMeshAgent agent;
	private bool isCaptured = false;
	private int spookTimeRemaining;
	private int idleTimeRemaining;
	private Transform[] roamTargets;	// Points that for the Local and Random vectors for dinosaurs that aren't being herded
	private Transform[] herdTargets;	// Points for the herding vectors
	private Transform[] gateTargets;    // Points for the Gate
	private AudioSource[] animalSounds;
	
	private AnimalState animalState = AnimalState.Idle;
	private enum AnimalState {Idle, Roaming, Herded, Spooked};
	
	// Use this for initialization
	void Start () {
		// Initial target and properties
		agent = this.GetComponent<NavMeshAgent>();
		roamTargets = GameObject.Find("AI Target Points").GetComponentsInChildren<Transform>();
		herdTargets = GameObject.Find("Pen 2 Targets").GetComponentsInChildren<Transform>();
		gateTargets = GameObject.Find("Pen 2 Gate Targets").GetComponentsInChildren<Transform>();
		
		// Remove the first element from gateTargets, because the FIRST is the container
		Transform[] clearGate = (Transform[])gateTargets.Clone();
		gateTargets = new Transform[gateTargets.Length-1];
		// Pass it all over to gateTargets from the rubbish array.
		System.Array.Copy(clearGate, 1, gateTargets, 0, gateTargets.Length);
		
		herdingTarget = chooseClosestGateTarget();
		player = GameObject.Find("RacingEvent").GetComponent<RacingManager>().player;
		scoreManagerGameObject = GameObject.Find("ScoringManager");
		animalSounds = gameObject.GetComponents<AudioSource>();
		
		switch (GlobalVars.difficultySetting) {
		case GlobalVars.DifficultySetting.NORMAL:
			spookThresholdDistance = 8f;
			spookSpeed = 20;
			spookDurationSeconds = 3;
			herdedThresholdDistance = 20f;
			herdedSpeed = 10;
			roamSpeed = 4;
			roamAreaThreshold = 3f;
			idleDurationSeconds = 3;
			break;
		case GlobalVars.DifficultySetting.HARD:
			spookThresholdDistance = 12f;
			spookSpeed = 25;
			spookDurationSeconds = 3;
			herdedThresholdDistance = 20f;
			herdedSpeed = 12;
			roamSpeed = 8;
			roamAreaThreshold = 3f;
			idleDurationSeconds = 3;
			break;
		case GlobalVars.DifficultySetting.VERY_HARD:
			spookThresholdDistance = 12f;
			spookSpeed = 30;
			spookDurationSeconds = 5;
			herdedThresholdDistance = 20f;
			herdedSpeed = 15;
			roamSpeed = 12;
			roamAreaThreshold = 3f;
			idleDurationSeconds = 2;
			break;
		case GlobalVars.DifficultySetting.EVIL:
			spookThresholdDistance = Random.Range(10f, 13f);
			spookSpeed = 50;
			spookDurationSeconds = 5;
			herdedThresholdDistance = 20f;
			herdedSpeed = Random.Range(15, 20);
			roamSpeed = Random.Range(10, 15);
			roamAreaThreshold = 3f;
			idleDurationSeconds = 2;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		AnimalState determinedState = DetermineAnimalState();
		
		// State setup runs only on a state change, so the timers and animations start once per
		// entry.
		if (determinedState != animalState) {
			
			// Change to determined state
			animalState = determinedState;
			switch (animalState) {
				case AnimalState.Idle:
					agent.Stop();
					animation.clip = animation.GetClip("Allosaurus_Idle");
					animation.wrapMode = WrapMode.Loop;
					animation.Play();
					idleTimeRemaining = idleDurationSeconds;
					// IdleTimer counts down once per second until idleTimeRemaining reaches 0,
					// which lets DetermineAnimalState switch to Roaming.
					InvokeRepeating("IdleTimer", 1, 1);
					break;
				case AnimalState.Roaming:
					agent.SetDestination(chooseRandomTarget(!isCaptured, 0));
					agent.speed = roamSpeed;
					animation.clip = animation.GetClip("Allosaurus_Walk");
					animation.wrapMode = WrapMode.Loop;
					animation.CrossFade("Allosaurus_Walk");
					break;
				case AnimalState.Herded:
					agent.SetDestination(chooseClosestGateTarget());
					agent.speed = herdedSpeed;
					animation.clip = animation.GetClip("Allosaurus_Run");
					animation.wrapMode = WrapMode.Loop;
					animation.Play();
					if(!animalSounds[0].isPlaying) {
						animalSounds[0].Play(); // Growl or roar noise!
					}
					break;
				case AnimalState.Spooked:
					// Before capture this returns the closest gate target; after capture it
					// returns a random pen point.
					herdingTarget = chooseRandomTarget(false, 0); // Choose a random Herding Location 0, ANYWHERE
					agent.SetDestination(chooseRandomTarget(!isCaptured, nextMinDistanceWhenSpooked));
					agent.speed = spookSpeed;
					animation.clip = animation.GetClip("Allosaurus_Run");
					animation.wrapMode = WrapMode.Loop;
					animation.Play();
					spookTimeRemaining = spookDurationSeconds;
					InvokeRepeating("SpookedTimer", 1, 1);
					animalSounds[1].Play(); // Spooked noise! Should only be played once, next time we spook!
					break;
			}
		}
	}
	
	/// <summary>
	/// Priority order: an active spook, then spook distance, then herd distance, then idle and roam
	/// timing.
	/// </summary>
	private AnimalState DetermineAnimalState() {
		
		// Initial trigger of a spook needs to persist, this handles that
		if(spookTimeRemaining > 0) {
			return AnimalState.Spooked;
		}
		
		// Check if is close to the player
		float playerDist = Vector3.Distance(transform.position, player.transform.position);
		if (playerDist < spookThresholdDistance) {
			return AnimalState.Spooked;
		}
		
		if (playerDist < herdedThresholdDistance) {
			// Check if is close to current herding point
			float herdingTargetDist = Vector3.Distance(transform.position, agent.destination);
			// Once captured, a herded animal that reaches its point picks a new pen point at least
			// 10 units away, so it keeps moving inside the pen.
			if (herdingTargetDist < roamAreaThreshold && isCaptured) {
				herdingTarget = chooseRandomTarget(!isCaptured, 10); // Choose a random Herding Location 0, ANYWHERE
				agent.SetDestination(herdingTarget);
			}
			return AnimalState.Herded;
		}
			
		// Check if is currently idled
		if (animalState == AnimalState.Idle) {
			if(idleTimeRemaining == 0) {
				return AnimalState.Roaming;
			} else {
				return AnimalState.Idle;
			}
		}
		
		// Check if is currently roaming to target
		if (animalState == AnimalState.Roaming) {
			float roamingTargetDist = Vector3.Distance(transform.position, agent.destination);
			if (roamingTargetDist < roamAreaThreshold) {
				return AnimalState.Idle;
			} else {
				return AnimalState.Roaming;
			}
		}
		
		// Currently can't determine - should idle
		return AnimalState.Idle;
	}
	
	private void SpookedTimer() {
		spookTimeRemaining = spookTimeRemaining - 1;
		if (spookTimeRemaining == 0) {
			CancelInvoke("SpookedTimer");
		}
	}
	
	private void IdleTimer() {
		idleTimeRemaining = idleTimeRemaining - 1;
		if (idleTimeRemaining == 0) {
			CancelInvoke("IdleTimer");
		}
	}
	
	private Vector3 chooseRandomTarget(bool chooseFromRoamTargets, float minTargetDistance) {
		
		// If it's NOT chosen from roamTargets and is not captured
		// AND if it's NOT wanting from any old point
		if (!chooseFromRoamTargets && !isCaptured) {
			return chooseClosestGateTarget();
		}
		
		Transform[] coordinates = null;
		if (chooseFromRoamTargets) {
			coordinates = roamTargets;
		} else {
			coordinates = herdTargets;
		}
		
		Transform chosenTarget = null;
		while (true) {
			
			int randomIndex = Random.Range(0, coordinates.Length);
			chosenTarget = coordinates[randomIndex];	
			
			// If the position is 0,0,0, that's an unusable point. Get a new one!
			//   This is because 0,0,0 is either the Empty "AItargetPoints" or the parent's origin :/
			if(chosenTarget.position == Vector3.zero) {
				continue;
			} 
			
			float dist = Vector3.Distance(transform.position, chosenTarget.position);
			if (dist >= minTargetDistance) {
				// We have found the target
				break;
			}
			
		}
		
		return chosenTarget.position;
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "PenGate" && !isCaptured) {
			// The dino has been captured and is no longer roaming. Slow it down october!
			isCaptured = true;
			// Captured animals get a shorter spook.
			spookDurationSeconds = 3; 
			Debug.Log ("Captured");
			
			ScoringManager scoringManager = scoreManagerGameObject.GetComponent<ScoringManager>();
			
			//Check to see if the material is the Golden.... Shiny thing
			bool give1Up = gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].name.Contains("gold");
			scoringManager.captureTriggered(give1Up);
			Invoke ("DeSpawn", 10);
		}
	}
	
	// De-spawn the dinosaur
	private void DeSpawn() {
		AnimalSpawnManager animalSpawnManager = GameObject.Find("Animal Spawn Manager").GetComponent<AnimalSpawnManager>();
		// Frees a spawn slot for AnimalSpawnManager's limit.
		animalSpawnManager.currentSpawned -= 1;
		Destroy(this.gameObject);
	}
	
	private Vector3 chooseClosestGateTarget() {
		int closestTargetIndex = 0;
		float closestDist = 1000000;
		for (int i = 0; i < gateTargets.Length; i++) {
			float dist = Vector3.Distance(transform.position, gateTargets[i].position);
			if (dist < closestDist) {
				closestDist = dist;
				closestTargetIndex = i;
			}
		}
		
		return gateTargets[closestTargetIndex].position;
	}
}
