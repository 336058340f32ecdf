// Stand-in for the Detonator explosion effect: it is a rendering effect, so an explosion is logged with where it happened.
using UnityEngine;

public class Detonator : MonoBehaviour {
	public bool explodeOnStart = true;

	void Start () {
		if (explodeOnStart) {
			Explode();
		}
	}

	public void Explode () {
		Debug.Log("Explosion at " + transform.position);
	}
}
