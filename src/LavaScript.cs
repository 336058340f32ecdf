/*
 * Kills the player through the assigned Death controller on entering this trigger.
 */
using UnityEngine;

public class LavaScript : MonoBehaviour {

	public Death deathController;

	private void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Player") {
			deathController.Die();


		}
	}
}
