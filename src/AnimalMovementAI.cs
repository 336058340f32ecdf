/*
 * Walks the animal straight ahead at Speed. Whenever it comes within 3 units of its waypoint, it
 * picks a new random one within Range of its own position on x and z. Touching a Barrier picks the
 * next waypoint around the "Banyan" object instead, and touching the player teleports the animal
 * onto that object.
 */
using System;
using UnityEngine;

public class AnimalMovementAI : MonoBehaviour {
	private Vector3 wayPoint;
	private Transform refPoint;
	public int Speed = 25; 
	public int Range = 20;
	
	void Start () {
		refPoint = GameObject.Find("Banyan").transform;
		Wander();
	}
	
	void Update () {
		//Move towards the target position
		transform.position += transform.TransformDirection (Vector3.forward) * Speed * Time.deltaTime; 
		
		// Waypoints sit at y 1, so the animal's height difference counts toward this 3-unit
		// arrival distance.
		if ((transform.position - wayPoint).magnitude < 3) 
			Wander();
	}
	
	void Wander() {
		float x = UnityEngine.Random.Range(transform.position.x - Range, transform.position.x + Range);
		float z = UnityEngine.Random.Range(transform.position.z - Range, transform.position.z + Range);
		float y = 1;
		
		wayPoint = new Vector3(x, y, z);
		transform.LookAt(wayPoint);
	}
	
	void WanderFromBanyan() {
		float x = UnityEngine.Random.Range(refPoint.position.x - Range, refPoint.position.x + Range);
		float z = UnityEngine.Random.Range(refPoint.position.z - Range, refPoint.position.z + Range);
		float y = 1;
		
		wayPoint = new Vector3(x, y, z);
		transform.LookAt(wayPoint);
	}
	
	void OnTriggerEnter(Collider other){
		if (other.tag == "Barrier")
			WanderFromBanyan();
		if (other.tag == "Player") {
			transform.position = refPoint.position;
		}
	}
	
	void OnTriggerExit(Collider other){
	}
}
