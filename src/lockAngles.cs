/*
 * Sets the object's world rotation back to zero every frame, undoing any turn from parents or
 * physics.
 */
using UnityEngine;

public class lockAngles : MonoBehaviour {
	private Vector3 lockedVector =  new Vector3(0, 0, 0);
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.eulerAngles = lockedVector;	
	}
}
