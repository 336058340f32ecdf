/*
 * Shows speechText through the dialog box's textManager while the player is inside this trigger
 * and hides it again on exit. Objects named "Info box" also spin at 50 degrees per second and
 * count as one collected note on the player's first visit.
 */
using UnityEngine;


public class DialogTrigger : MonoBehaviour {

    public string speechText;
    public GameObject dialogBox;
    public GameObject notesCounterBox;
	private bool collectedThis;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.name == "Info box"){
			transform.Rotate(new Vector3(0, 50 * Time.deltaTime, 0));
		}
	}
	
	void OnTriggerEnter(Collider other){
		
		if(other.gameObject.tag == "Player"){ 
			
			textManager tManager = dialogBox.GetComponent<textManager>();
			tManager.speak(speechText);
			
			// Update notes collected
			if(!collectedThis && gameObject.name == "Info box"){

				// Set before counting, so later visits to the same box still show the speech but
				// never add to the total again.
				collectedThis = true;
				NotesCollector nColl = notesCounterBox.GetComponent<NotesCollector>();
				nColl.addToTotal();
				Point point = other.gameObject.AddComponent<Point>();
				point.value = "+1 Note";
				point.UseColour(Color.white);
			}
		}
	}
	
	void OnTriggerExit(Collider other){
		if(other.gameObject.tag == "Player"){ 
			textManager tManager = dialogBox.GetComponent<textManager>();
			tManager.hideSpeech();
		}
	}
}
