/*
 * Runs the timed pond event. BeginEvent plays track 4, spawns numberOfSardines copies of the
 * sardine prefab at the pond points and starts the countdown at the difficulty's timerLength.
 * While eventUnderway is set, Update counts the sardines still alive. None left is a win: after 3
 * seconds the whale is thrown off and removed, a level-up Point appears and changeImageToTick(7)
 * is called. If the timer runs out first, the remaining sardines are destroyed and track 0
 * resumes. WithinTriggerDistance reports whether the player is within 40 units of the whale.
 */
using UnityEngine;

public class WhaleEvent : MonoBehaviour {
	
	GameObject[] sardines;
	
	public GameObject bigWhale;
	public GameObject player;
	public GameObject sardinePrefab;
	public GameObject pondPoints;
	public CountdownTimer timer;
	public QuestManager questManager;
	public textManager textManager;
	
	public int numberOfSardines;
	public int timerLength;
	public bool eventUnderway;
	public bool eventOver;
	
	public MusicManager musicManager;
	
	void Start () {
		// Vary the start time based on diff. selected
		switch(GlobalVars.difficultySetting)
		{
		case(GlobalVars.DifficultySetting.NORMAL):
			timerLength = 75;
			break;
		case(GlobalVars.DifficultySetting.HARD):
			timerLength = 60;
			break;
		case(GlobalVars.DifficultySetting.VERY_HARD):
			timerLength = 45;
			break;
		case(GlobalVars.DifficultySetting.EVIL):
			timerLength = 30;
			break;
		}
	}
	
	void Update () {
		if (eventUnderway)
		{
			int sardinesRemaining = SardinesRemaining();
			DebugText.setText(sardinesRemaining.ToString());
			
			// Checked before the timer, so clearing the last sardine on the frame the time runs
			// out still counts as a win.
			if (sardinesRemaining == 0)
			{
				eventOver = true;
				// Clearing eventUnderway handles each outcome only once; otherwise Success would
				// be queued again every frame.
				eventUnderway = false;
				
				Debug.Log ("Win");
				textManager.speak("Killer Whale: Cheers bud, now watch out while I dive back into where I belong!");
				
				Invoke("Success", 3f);
			}
			else if(timer.ticksRemaining <= 0)
			{
				eventOver = false;
				eventUnderway = false;
				
				Debug.Log ("Lose");
				textManager.speak("Killer Whale: C'mon mate pick up the pace next time!");
				
				Failed();
			}
		}
	}
	
	public void BeginEvent()
	{
		musicManager.playTrack(4, false);
		
		SpawnSardines();
		BeginCountDown();
		eventUnderway = true;
	}
	
	void SpawnSardines()
	{
		Transform[] points = pondPoints.GetComponentsInChildren<Transform>();
		int randomSpawn = points.Length - 1;
		
		sardines = new GameObject[numberOfSardines];
		
		for (int i=0; i < sardines.Length; i++)
		{
			sardines[i] = (GameObject) Instantiate(sardinePrefab);
			// Starts at index 1 because GetComponentsInChildren also returns pondPoints' own
			// Transform at index 0.
			sardines[i].transform.position = points[i+1].position;
		}
	}
	
	void BeginCountDown()
	{
		timer.startingTicks = timerLength;
		timer.gameObject.SetActive(true);
		timer.StartCountdown();
	}
	
	int SardinesRemaining()
	{
		int sardinesRemaining = 0;
		
		foreach(GameObject sardine in sardines)
		{	
			//Seem when you destroy an object in Unity, it is defalt already like this. Just check for null!
			if (sardine != null) {
				sardinesRemaining++;
			}
		}
		
		return sardinesRemaining;
	}
	
	void Failed()
	{
		foreach(GameObject sardine in sardines)
		{
			Destroy(sardine);
		}
		
		timer.gameObject.SetActive(false);
		
		musicManager.playTrack(0, true);
	}
	
	void Success()
	{
		// Turning off kinematic mode and the collider lets the force and torque throw the whale up
		// and away, five seconds before it is destroyed.
		bigWhale.rigidbody.isKinematic = false;
		bigWhale.GetComponentInChildren<Collider>().enabled = false;
		
		bigWhale.rigidbody.AddForce(new Vector3(0, 1000, 300));
		bigWhale.rigidbody.AddTorque(new Vector3(2000, 0, 0));
		Destroy(bigWhale, 5);
		
		Invoke("switchBackToDefaultMusic", 5f);
		
		Point point = player.AddComponent<Point>();
		point.value = "lvl up!";
		point.UseColour(Color.red);
		
		questManager.changeImageToTick(7);
		
		timer.gameObject.SetActive(false);
	}
	
	public bool WithinTriggerDistance()
	{
		float distance = Vector3.Distance(player.transform.position, 
	                                      bigWhale.transform.position);
		
		if (distance < 40)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	void switchBackToDefaultMusic()
	{
		musicManager.playTrack(0, true);
	}
}
