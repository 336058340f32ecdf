/*
 * Swims a whale forward at a constant speed toward a random pond point and picks a new point when
 * it gets close. Touching the player calls Die on the death controller, whichever material set the
 * whale is showing.
 */
using UnityEngine;

public class PondWhaleAI : MonoBehaviour {
	public float whaleSpeed = 5;
	public float turningSpeed = 5;
	public float targetReachedThreshold = 2;
	public bool isGhostWhale = true;
	
	private Transform[] roamTargets;
	private Vector3 destination;
	private Death deathController;
	
	public SkinnedMeshRenderer currentSKR;
	public Material[] ghostWhaleMaterials;
	public Material[] normalWhaleMaterials;

	void Start () {
		switchToGhostWhale();
		// GetComponentsInChildren also returns the PondPoints transform itself, so the parent is
		// part of the pool.
		roamTargets = GameObject.Find("PondPoints").GetComponentsInChildren<Transform>();
		deathController = GameObject.Find ("DeathController").GetComponent<Death>();
		moveToNewDestination();
	}
	
	void FixedUpdate () {
		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the whale moves whaleSpeed
		// units per second along its facing.
		rigidbody.MovePosition(rigidbody.position + transform.forward*whaleSpeed*Time.deltaTime);
		float distToTarget = Vector3.Distance(transform.position,destination);
		if(distToTarget <= targetReachedThreshold){
			//new target
			moveToNewDestination();
		}
	}
	
	void moveToNewDestination () {
		chooseRandomTarget();
		transform.LookAt(destination);
	}
	
	/// <summary>
	/// Skips any point at the world origin and the current destination, so it needs at least two
	/// other distinct points or the loop never exits.
	/// </summary>
	void chooseRandomTarget () {
		Vector3 chosenTarget;
		
		//Will not touch null positions
		while(true){
			int i = Random.Range(0,roamTargets.Length);
			chosenTarget = roamTargets[i].position;
			
			if(chosenTarget == Vector3.zero){
				continue;
			}
			
			if(chosenTarget == destination){
				continue;
			}
			
			break;
		}
		destination = chosenTarget;
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Player"){
			deathController.Die();
		}
	}
	
	/// <summary>
	/// Sets both the material array and the main material so the ghost look stays applied.
	/// </summary>
	public void switchToGhostWhale () {
		isGhostWhale = true;
		currentSKR.materials = ghostWhaleMaterials;
		currentSKR.renderer.material = ghostWhaleMaterials[0]; //stops it from switching back to normal
	}
	
	public void switchToNormalWhale () {
		isGhostWhale = false;
		currentSKR.materials = normalWhaleMaterials;
		currentSKR.renderer.material = normalWhaleMaterials[0];
	}
}
