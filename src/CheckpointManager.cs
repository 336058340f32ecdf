/*
 * Records the checkpoint the player last reached and gives the respawn position: that checkpoint's
 * C_Trigger child, or the default spawn point if none is set. Each listed checkpoint needs a
 * C_Indicator child, which deactivateAllOtherCheckpoints hides on all but the last one.
 */
using UnityEngine;

public class CheckpointManager : MonoBehaviour {
	public GameObject[] checkpoints;
	public GameObject defaultSpawnPoint;
	public GameObject lastActivatedCheckpoint;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	public Vector3 getLastCheckpointPosition () {
		if (lastActivatedCheckpoint != null) {
			return lastActivatedCheckpoint.transform.Find("C_Trigger").position;
		} else {
			return defaultSpawnPoint.transform.position;
		}
	}

	public void deactivateAllOtherCheckpoints() {
		foreach (GameObject checkpoint in checkpoints) {
			if (checkpoint != lastActivatedCheckpoint) {
				checkpoint.transform.Find("C_Indicator").gameObject.SetActive(false);
			}
		}
	}


}
