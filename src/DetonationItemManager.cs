/*
 * Returns the first detonator, in array order, within 10 units of the player, or null if none is;
 * each distance checked is logged.
 */
using UnityEngine;

public class DetonationItemManager : MonoBehaviour {

	public GameObject[] detonators;
	private GameObject player;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public GameObject GetNearbyDetonator() {
		foreach (GameObject detonator in detonators) {
			float dist = Vector3.Distance(player.transform.position, detonator.transform.position);
			Debug.Log(dist);
			// Strictly under 10, and the first match wins even if a later detonator is closer.
			if (dist < 10.0f) {
				return detonator;
			}
		}

		return null;
	}
}
