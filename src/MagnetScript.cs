/*
 * Runs the magnet finale: ActivateMagnet swaps in the death gorilla, starts a 15-tick countdown
 * and starts two repeating invokes, one that turns and shrinks the gorilla and one that throws
 * lava rocks at a difficulty-based interval. Once the gorilla reaches its target angle and scale,
 * both it and the magnet are handed to physics, and LowerLava starts repeating in place of the
 * turning routine. LowerLava sinks the lava, stops eruptions and music with 3 ticks left, and
 * explodes the detonator at 0. Victory handling runs 7 seconds after the explosion.
 */
using UnityEngine;

public class MagnetScript : MonoBehaviour {
	public CountdownTimer timer;
	public GameObject realGorilla;
	public GameObject deathGorilla;
	public GameObject magnet;
	public GameObject lava;
	public GameObject lavaSteam;
	public GameObject barrierParent;
	public GameObject lavaRockPrefab;
	public Transform lavaRockSpawnPosition;
	public Detonator detonator;
	public QuestManager questManager;
	public MusicManager musicManager;
	
	public Vector3 rotationSpeed = new Vector3(0,1,0);
	
	private GameObject player;
	private CameraManager camManager;
	
	/// <summary>
	/// Keeps the 3-ticks-left actions to one run, since LowerLava is called many times while
	/// ticksRemaining stays at 3.
	/// </summary>
	private bool last3secsTriggered = false;
	
	/// <summary>
	/// Seconds between lava rocks, so a smaller value means more frequent eruptions.
	/// </summary>
	private float eruptionRate;
	
	void Start () {
		player = GameObject.Find ("Player");
		camManager = GameObject.Find ("CameraManager").GetComponent<CameraManager>();
		
		// APOCALYPSE erupts as often as EVIL.
		switch(GlobalVars.difficultySetting){
			case GlobalVars.DifficultySetting.NORMAL:
			eruptionRate = 1.25f;
			break;
			
			case GlobalVars.DifficultySetting.HARD:
			eruptionRate = 1f;
			break;
			
			case GlobalVars.DifficultySetting.VERY_HARD:
			eruptionRate = 0.75f;
			break;
			
			case GlobalVars.DifficultySetting.EVIL:
			case GlobalVars.DifficultySetting.APOCALYPSE:
			eruptionRate = 0.5f;
			break;
		}
	}
	
	public void ActivateMagnet(){
		musicManager.playTrack (2,false);
		
		realGorilla.SetActive (false);
		
		deathGorilla.SetActive (true);
		deathGorilla.GetComponentInChildren<Animation>().wrapMode = WrapMode.Loop;
		deathGorilla.GetComponentInChildren<Animation>()["Howl"].speed = 5;
		
		magnet.SetActive (true);
		barrierParent.SetActive (true);
		
		timer.gameObject.SetActive(true);
		timer.startingTicks = 15;
		timer.StartCountdown();
		
		// Starts one fixed time step from now and repeats every fixed time step.
		InvokeRepeating("RotateAndShrinkDeathGorilla",Time.fixedDeltaTime,Time.fixedDeltaTime);
		// Eruptions keep going until LowerLava cancels them with 3 ticks left.
		InvokeRepeating("erupt",eruptionRate,eruptionRate);
	}
	
	void LowerLava () {
		// The lava only sinks while the gorilla is below its surface, 0.05 units per call, and the
		// steam moves with it so the two stay level.
		if(deathGorilla.transform.position.y < lava.transform.position.y){
			lava.transform.position -= new Vector3(0,0.05f,0);
			lavaSteam.transform.position -= new Vector3(0,0.05f,0);
		}
		
		if(timer.ticksRemaining == 3 && !last3secsTriggered){
			CancelInvoke("erupt");
			last3secsTriggered = true;
			musicManager.getCurrentPlayingTrack().Stop ();
			Invoke ("playExplosionSound",3);
			camManager.switchToExplosionCamera ();
		}
		
		// ticksRemaining stays at 0 once reached, so LowerLava cancels itself here to make this
		// block run once.
		if(timer.ticksRemaining == 0){
			CancelInvoke("LowerLava");
			lava.SetActive(false);
			lavaSteam.SetActive(false);
			barrierParent.SetActive(false);
			detonator.Explode();
			// Victory comes 7 seconds after the explosion, leaving the explosion camera in use
			// until then.
			Invoke("doVictoryStuff",7);
		}
	}
	
	/// <summary>
	/// Each call turns the gorilla -0.5 degrees about x until its angle rounds to 270, which from 0
	/// takes about 180 calls because eulerAngles wraps -90 to 270. It also shrinks the gorilla by
	/// 0.05 until its x scale rounds to 5, about 90 calls from a scale of 10.
	/// </summary>
	void RotateAndShrinkDeathGorilla () {
		int decimatedGorillaXRotationGoal = 270;
		bool decimatedGorillaXRotationAchieved = false;
		
		int decimatedGorillaScale = 5;
		bool decimatedGorillaScaleAchieved = false;

		Vector3 targetPos = magnet.transform.position + new Vector3(0,5,-5);

		if(Mathf.RoundToInt(deathGorilla.transform.rotation.eulerAngles.x) == decimatedGorillaXRotationGoal){
			decimatedGorillaXRotationAchieved = true;
		}else{
			deathGorilla.transform.Rotate(new Vector3(-0.5f,0,0));
		}
		
		if(Mathf.RoundToInt(deathGorilla.transform.localScale.x) == decimatedGorillaScale){
			decimatedGorillaScaleAchieved = true;
		}else{
			deathGorilla.transform.localScale -= new Vector3(0.05f,0.05f,0.05f);
		}
		
		// Both goals met: stop this invoke, let the magnet and gorilla fall under physics with a
		// small upward push, and begin lowering the lava.
		if(decimatedGorillaXRotationAchieved && decimatedGorillaScaleAchieved){
			CancelInvoke("RotateAndShrinkDeathGorilla");
			
			magnet.rigidbody.isKinematic = false;
			magnet.rigidbody.AddForce(new Vector3(0,100,0));
			
			deathGorilla.rigidbody.isKinematic = false;
			deathGorilla.rigidbody.AddForce(new Vector3(0,100,0));
			
			// The repeat interval is the frame time at this moment and stays fixed from then on.
			InvokeRepeating("LowerLava",Time.deltaTime,Time.deltaTime);
		}

		// Moves 2.5% of the remaining distance per call, so the gorilla eases toward a point 5 up
		// and 5 back from the magnet.
		deathGorilla.transform.position = Vector3.Lerp (deathGorilla.transform.position, targetPos, 0.025f);
				
		magnet.transform.Rotate(new Vector3(5f,0,0));
	}
	
	void doVictoryStuff () {
		camManager.switchToMainCamera();
		timer.gameObject.SetActive(false);
		//leveled up!
		Point pFlag = player.AddComponent<Point>();
		pFlag.value = "lvl up!";
		pFlag.UseColour(Color.red);
		
		questManager.changeImageToTick (5);
		
		//pop that music back on
		musicManager.playTrack (0,true);
	}
	
	/// <summary>
	/// True when the player is within 20 units of the magnet, the boundary included.
	/// </summary>
	public bool WithinUsageDistance () {
		float dist = Vector3.Distance(player.transform.position,magnet.transform.position);
		
		Debug.Log ("magnet dist = "+ dist);
		
		if(dist <= 20){
			return true;
		}else{
			return false;
		}
	}
	
	void playExplosionSound () {
		this.gameObject.GetComponent<AudioSource>().Play ();
	}
	
	void erupt () {
		GameObject rock = (GameObject)Instantiate(lavaRockPrefab, lavaRockSpawnPosition.position, Quaternion.identity);
		// The float overload gives a uniform scale anywhere from 0.5 to 3.
		float rockScale = Random.Range (0.5f,3);
		rock.transform.localScale = new Vector3 (rockScale,rockScale,rockScale);
		
		// The horizontal magnitude is 9.8 squared times 5 to 20, so about 480 to 1921, and the
		// upward force is fixed at 800.
		float x = 9.8f * 9.8f * Random.Range (5f,20f);
		
		// The int overload excludes its maximum, so this yields 0 or 1, a 50% chance of flipping
		// the sign.
		if(Random.Range (0,2) == 1){//use negative
			x *= -1;
		}
		
		float y = 800;
		
		float z = 9.8f * 9.8f * Random.Range (5f,20f);
		
		if(Random.Range (0,2) == 1){//use negative
			z *= -1;
		}
		
		Vector3 force = new Vector3(x,y,z);

		rock.rigidbody.AddForce(force);
	}
}
