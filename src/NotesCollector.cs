/*
 * Counts collected notes against a goal set by difficulty and shows progress. Reaching the goal
 * ticks quest slot 3 and adds a level-up marker to the player one second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotesCollector : MonoBehaviour {
	private int totalCollected = 0;
	private int collectionGoal;
	
	public Text collectText;
	public Text questText;
	
	public QuestManager questManager;
	
	public GameObject player;
	
	/// <summary>
	/// APOCALYPSE asks for as many notes as EVIL.
	/// </summary>
	void Start () {
		switch(GlobalVars.difficultySetting){
			case GlobalVars.DifficultySetting.NORMAL:
				collectionGoal = 5;
				break;
				
			case GlobalVars.DifficultySetting.HARD:
				collectionGoal = 10;
				break;
				
			case GlobalVars.DifficultySetting.VERY_HARD:
				collectionGoal = 15;
				break;
				
			case GlobalVars.DifficultySetting.EVIL:
			case GlobalVars.DifficultySetting.APOCALYPSE:
				collectionGoal = 20;
				break;
		}
		questText.text = "Collect "+collectionGoal+" Notes";
	}

	public void addToTotal () {
		totalCollected++;
		
		collectText.text = "Seen "+totalCollected+" of 20 Notes";

		Debug.Log(this.gameObject.name);
		
		// Sound
		this.gameObject.GetComponent<AudioSource>().Play();
		
		// The equality test fires once, on the collection that meets the goal; later collections
		// only update the text and play the sound.
		if(totalCollected == collectionGoal){
			questManager.changeImageToTick(3);
			Invoke("displayLevelUp",1);
		}
	}
	
	void displayLevelUp () {
		//leveled up!
		Point pFlag = player.AddComponent<Point>();
		pFlag.value = "lvl up!";
		pFlag.UseColour(Color.red);
	}
}
