/*
 * Makes the object's default animation loop; nothing runs per frame.
 */
using UnityEngine;

public class StoreKeeper : MonoBehaviour {

	void Start () {
		animation.wrapMode = WrapMode.Loop;	
	}
	
	void Update () {

	}
}
