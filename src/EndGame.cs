/*
 * Starts the level-clear event once the player enters this trigger, then disables itself;
 * checkAccess keeps the blocking fence up until QuestManager.ranking reaches 2.
 */
using UnityEngine;

public class EndGame : MonoBehaviour {
	
	public GameObject blockingFence;
	public LevelClearEventManager levelClearEvent;
	
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Player") {
			levelClearEvent.BeginEvent();
			this.gameObject.SetActive(false);
		}
	}
	
	public void checkAccess () {
		if (QuestManager.ranking >= 2) {
			blockingFence.SetActive(false);
		} else {
			blockingFence.SetActive(true);
		}
	}
}
