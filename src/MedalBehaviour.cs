/*
 * Spins the object one degree per frame about z, but only while it has no Rigidbody.
 */
using UnityEngine;

public class MedalBehaviour : MonoBehaviour {
	private Vector3 rotationSpeed;
	
	void Start () {
		rotationSpeed = new Vector3 (0,0,1);
	}
	
	void Update () {
		if(rigidbody == null){
			transform.Rotate(rotationSpeed);
		}
	}
}
