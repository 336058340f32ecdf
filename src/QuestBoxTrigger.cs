/*
 * Shows the quest box while the player is inside this trigger, refreshing its ranking on entry,
 * and hides it on exit.
 */
using UnityEngine;

public class QuestBoxTrigger : MonoBehaviour {

	public GameObject questBox;

	// Use this for initialization
	public void Start () {
	
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Player"){
			questBox.SetActive(true);
			questBox.GetComponent<QuestManager>().refreshRankingText();
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.gameObject.tag == "Player"){
			questBox.SetActive(false);
		}
	}
}
