/*
 * When the player enters, shows this checkpoint's indicator, pops a green label, records the
 * parent as the last checkpoint, hides the others and plays the manager's sound.
 */
using UnityEngine;

public class CheckpointTrigger : MonoBehaviour {
	public CheckpointManager checkpointManager;
	public GameObject checkpointInidcator;
	private GameObject player;
	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerEnter(Collider other) {
		// The indicator check makes a checkpoint fire once, until another checkpoint hides its
		// indicator again.
		if (other.gameObject.tag == "Player" && !checkpointInidcator.activeSelf) {
			checkpointInidcator.SetActive(true);
			Point point = player.AddComponent<Point>();
			point.UseColour(Color.green);
			point.value = "Checkpoint";
			checkpointManager.lastActivatedCheckpoint = transform.parent.gameObject;
			checkpointManager.deactivateAllOtherCheckpoints();
			checkpointManager.gameObject.GetComponent<AudioSource>().Play();
			
		} 
	}		
}
