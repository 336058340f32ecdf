/*
 * Logs the object's name at start, then moves its rigidbody along x at 3 units per second.
 */
using UnityEngine;

public class MoveBox : MonoBehaviour {
	Vector3 speed = new Vector3(3, 0, .0f);

	void Start () {
		Debug.Log(gameObject.name);
	}

	void FixedUpdate () {
		rigidbody.MovePosition(rigidbody.position + speed * Time.deltaTime);
	}
}
