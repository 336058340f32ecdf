/*
 * Drives a wolf through three states: roaming between random points, charging the player within
 * chargeRange, and attacking within attackRange. Update asks determineCurrentBehaviour for the
 * next state and sets the agent's speed and animation only when the state changes; otherwise it
 * refreshes the roam point or the chase target. Difficulty fixes every range and speed at Start,
 * with EVIL rolling each value within a band. Footstep sounds are timed to fractions of the walk
 * and run animation cycles.
 */
using System;
using UnityEngine;

public class WolfAI : MonoBehaviour {
    private const string WALK_ANIM_NAME             = "Allosaurus_Walk";
	private const string RUN_ANIM_NAME              = "Allosaurus_Run";
	private const string ATTACK_ANIM_NAME           = "Allosaurus_Attack02";
	
	private Transform[] roamTargets;
	private Animation animation;
	private GameObject player;
	private NavMeshAgent agent;
	
	public float attackRange;
	public float chargeRange;
	
	public float attackSpeed;
	public float chargeSpeed;
	public float roamSpeed;
	public float newRoamPointRange = 3.0f; // How close until new point is set
	
	private WolfState currentBehaviour;
	
	//wolfSounds[0]= footstep, wolfSounds[1]=footstep(right), wolfSounds[2]= roar, wolfSounds[3]= scream
	private AudioSource[] wolfSounds;
	
	/// <summary>
	/// Latches that let each footstep sound play once per loop of its animation; checkForFootstep
	/// clears them when the next loop begins.
	/// </summary>
	private bool playedWalk1SoundThisCycle;
	private bool playedWalk2SoundThisCycle;
	private bool playedRun1SoundThisCycle;
	private bool playedRun2SoundThisCycle;
	
	//Similar parameters had to be created in the WolfSpawnManager and RacingManager - change here for both
	void Start () {
		// The list includes the "AI Target Points" object's own transform, which
		// chooseRandomTarget skips when its position equals Vector3.zero.
		roamTargets     = GameObject.Find("AI Target Points").GetComponentsInChildren<Transform>();
		animation       = GetComponent<Animation>();
		// The player comes from the RacingManager on "RacingEvent", so that object must exist when
		// a wolf starts.
		player          = GameObject.Find("RacingEvent").GetComponent<RacingManager>().player;
		agent           = GetComponent<NavMeshAgent>();
		
		agent.SetDestination(chooseRandomTarget());
		
		//The wolf should detect playing from a greater distance, chargeRange as the difficulty increases
		//The wolf should get to the player quicker, attackRange as the diff increases
		//Should go faster, chargeSpeed & speed as the diff increases
		
		wolfSounds      = gameObject.GetComponents<AudioSource>();
		
		switch(GlobalVars.difficultySetting)
		{
		case(GlobalVars.DifficultySetting.NORMAL):
			attackRange = 6f;
			chargeRange = 30f;
			newRoamPointRange = 3f;
			attackSpeed = 0f;
			chargeSpeed = 20f;
			roamSpeed = 8f;
			break;
		case(GlobalVars.DifficultySetting.HARD):
			attackRange = 4f;
			chargeRange = 35f;
			newRoamPointRange = 3f;
			attackSpeed = 0f;
			chargeSpeed = 25f;
			roamSpeed = 10f;
			break;
		case(GlobalVars.DifficultySetting.VERY_HARD):
			attackRange = 4f;
			chargeRange = 40f;
			newRoamPointRange = 3f;
			attackSpeed = 5f;
			chargeSpeed = 30f;
			roamSpeed = 15f;
			break;
		case(GlobalVars.DifficultySetting.EVIL):
			// EVIL rolls each value once per wolf, so wolves can differ; for example, one may
			// charge at 27 and another at 34.
			attackRange = UnityEngine.Random.Range(4f, 6f);
			chargeRange = UnityEngine.Random.Range(35f, 45f);
			newRoamPointRange = UnityEngine.Random.Range(3f, 5f);
			attackSpeed = UnityEngine.Random.Range(3f, 7f);
			chargeSpeed = UnityEngine.Random.Range(25f, 35f);
			roamSpeed = UnityEngine.Random.Range(10f, 20f);
			break;
		}
		
		// A wolf starts out roaming, so the roaming setup runs here once.
		agent.speed = roamSpeed;
		animation.wrapMode = WrapMode.Loop;
		animation.CrossFade(WALK_ANIM_NAME);
	}
	
	void Update () {
		// Keeping the previous state lets the switch below run each state's setup only once, on
		// the frame the state is entered.
		WolfState lastBehaviour = currentBehaviour;
		currentBehaviour = determineCurrentBehaviour();
		
		checkForFootstep();
		
		if(lastBehaviour!=currentBehaviour){ // See if state changed
			switch(currentBehaviour){
			case(WolfState.Roaming):
				agent.SetDestination(chooseRandomTarget());
				agent.speed = roamSpeed;
				animation.wrapMode = WrapMode.Loop;
				animation.CrossFade(WALK_ANIM_NAME);
				break;
			case(WolfState.Charging):
				// Entering Charging roars once; after that, the else branch re-targets the
				// player's current position every frame.
				agent.SetDestination(player.transform.position);
				agent.speed = chargeSpeed;
				animation.wrapMode = WrapMode.Loop;
				animation.CrossFade(RUN_ANIM_NAME);
				wolfSounds[2].Play();
				break;
			case(WolfState.Attacking):
				// An attack speed of 0 on NORMAL and HARD stops the wolf during the bite; higher
				// settings let it keep moving toward its last chase target.
				agent.speed = attackSpeed;
				animation.wrapMode = WrapMode.Once;
				animation.CrossFade(ATTACK_ANIM_NAME);
				break;
			}
		}else{ // If the state has not changed, rerun the state's setup
			switch(currentBehaviour){
			case(WolfState.Roaming):
				// Picks a new roam point on arrival; for example, with newRoamPointRange 3, a wolf
				// 2.5 units from its point gets a new one.
				float distance = Vector3.Distance(transform.position, agent.destination);
				if(distance <= newRoamPointRange)
				{
					agent.SetDestination(chooseRandomTarget());
				}
				break;
			case(WolfState.Charging):
				agent.SetDestination(player.transform.position);
				break;
			case(WolfState.Attacking):
				// Our state here means we only execute the attack once
				break;
			}
		}
		
	}

	//Check what the current behaviour of this AI is
	WolfState determineCurrentBehaviour(){
		float distance = Vector3.Distance(transform.position, player.transform.position);
		
		// Transitions depend on the current state: Roaming can only move to Charging, while
		// Charging and Attacking fall back to Roaming once the player is at least chargeRange
		// away.
		switch (currentBehaviour) {
		case(WolfState.Roaming):
			if(distance < chargeRange){
				return WolfState.Charging;
			}
			else {
				return WolfState.Roaming;
			}
		case(WolfState.Charging):
			if(distance >= chargeRange){
				return WolfState.Roaming;
			}
			else if(distance < chargeRange && distance >= attackRange){
				return WolfState.Charging;
			}
			else if(distance < attackRange){
				return WolfState.Attacking;
			}
			break;
		case(WolfState.Attacking):
			if(!wolfSounds[3].isPlaying)
			{
				wolfSounds[3].Play();
			}
			// While the attack clip is enabled the wolf stays Attacking whatever the distance; the
			// scream above replays whenever it finishes meanwhile.
			if(animation[ATTACK_ANIM_NAME].enabled){
				return WolfState.Attacking;
			}
			else if(distance >= chargeRange){
				return WolfState.Roaming;
			}
			else if(distance < chargeRange && distance >= attackRange){
				return WolfState.Charging;
			}
			else if(distance < attackRange){
				// A player still within attackRange after a bite gets bitten again; for example,
				// attackRange 6 and the player 4 units away.
				animation.wrapMode = WrapMode.Once;
				animation.CrossFade(ATTACK_ANIM_NAME);
				return WolfState.Attacking;
			}
			break;
		}
		
		// This shouldn't be reached
		Debug.LogWarning("Shouldn't reach this code!");
		return WolfState.Roaming;
	}
	
	//Pick a random valid target for the AI to roam to
	Vector3 chooseRandomTarget(){
		Vector3 rndTarget;
		
		// Draws points until one is neither at the world origin nor the current destination; the
		// int Random.Range excludes targetCount, so every index is valid.
		while(true)
		{
			int targetCount = roamTargets.Length;
			int rndNumber = UnityEngine.Random.Range(0, targetCount);
			
			rndTarget = roamTargets[rndNumber].position;
			if(rndTarget == Vector3.zero){ // Weed out target corresponding to main object -- its position is near zero
				continue;
			}else if(rndTarget == agent.destination){ // Weed out primary target -- as spec: it'd be boring to see it go back to it
				continue;
			}else{ // all good, valid target
				break;
			}
		}
		
		return rndTarget;
	}
	
	void checkForFootstep()
	{
		// Walking/Roaming animation
		float walkFirstStepCutoffTime = 0.05f;
		float walkSecondStepCutoffTime = 0.55f;
		
		// normalizedTime keeps growing across loops, so subtracting its floor gives the position
		// within the current loop; for example, 2.6 becomes 0.6.
		float walkAnimationPercentage = animation[WALK_ANIM_NAME].normalizedTime;
		float walkCurrentLoopTime = Mathf.Floor(animation[WALK_ANIM_NAME].normalizedTime);
		float walkAnimationPercentageLooped = walkAnimationPercentage - walkCurrentLoopTime;
		
		if(walkAnimationPercentageLooped >= walkFirstStepCutoffTime && !playedWalk1SoundThisCycle)
		{
			wolfSounds[0].Play();
			playedWalk1SoundThisCycle = true;
		}
		
		if(walkAnimationPercentageLooped >= walkSecondStepCutoffTime && !playedWalk2SoundThisCycle)
		{
			wolfSounds[1].Play();
			playedWalk2SoundThisCycle = true;
		}
		
		// Latches reset only after both steps have played and the loop has wrapped below the first
		// cutoff, for example at 0.02; the run cycle below does the same with cutoffs 0.2 and
		// 0.65.
		if(playedWalk1SoundThisCycle && playedWalk2SoundThisCycle && walkAnimationPercentageLooped < walkFirstStepCutoffTime)
		{
			playedWalk1SoundThisCycle = false;
			playedWalk2SoundThisCycle = false;
		}
		
		
		// Running/Charging animation
		float runningFirstStepCutoffTime = 0.2f;
		float runningSecondStepCutoffTime = 0.65f;
		
		float runAnimationPercentage = animation[RUN_ANIM_NAME].normalizedTime;
		float runCurrentLoopTime = Mathf.Floor(animation[RUN_ANIM_NAME].normalizedTime);
		float runAnimationPercentageLooped = runAnimationPercentage - runCurrentLoopTime;
		
		if(runAnimationPercentageLooped >= runningFirstStepCutoffTime && !playedRun1SoundThisCycle)
		{
			wolfSounds[0].Play();
			playedRun1SoundThisCycle = true;
		}
		
		if(runAnimationPercentageLooped >= runningSecondStepCutoffTime && !playedRun2SoundThisCycle)
		{
			wolfSounds[1].Play();
			playedRun2SoundThisCycle = true;
		}
		
		if(playedRun1SoundThisCycle && playedRun2SoundThisCycle && runAnimationPercentageLooped < runningFirstStepCutoffTime)
		{
			playedRun1SoundThisCycle = false;
			playedRun2SoundThisCycle = false;
		}
	}
	
	enum WolfState { Roaming, Charging, Attacking };
}
