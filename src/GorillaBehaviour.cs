/*
 * Kills the player on contact: Start caches the Death component from the DeathController object,
 * and any trigger entry tagged Player calls its Die.
 */
using UnityEngine;

public class GorillaBehaviour : MonoBehaviour {
	
	private Death deathScript;

	// Use this for initialization
	void Start () {
		deathScript = GameObject.Find("DeathController").GetComponent<Death>();
	}
	
	void OnTriggerEnter(Collider other) {
		Debug.Log ("Gorilla hit");
 
		//the player dies on contact
		if(other.gameObject.tag == "Player") {
			deathScript.Die();
		}
	}
}
