/*
 * Runs a visible five-second countdown and then an explosion: CommenceSequence shows this object
 * and starts the timer, and blowUp later fires the detonator, sets detonated, and hides the listed
 * objects, this object and the timer.
 */
using UnityEngine;

public class ExplodeObject : MonoBehaviour {
	
	public Detonator detonator;
	public CountdownTimer timer;
	public GameObject[] objectsToDestroy;
	
	public bool detonated;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void CommenceSequence () {
		
		//enable mesh renderer
		this.gameObject.renderer.enabled = true;
		timer.gameObject.SetActive (true);
		
		timer.startingTicks = 5;
		timer.ticksPerSecond = 1;
		
		timer.StartCountdown();
		
		// The 5 second delay matches 5 ticks at 1 tick per second, so the blast comes as the
		// countdown's ticks run out.
		Invoke ("blowUp", 5f);
	}
	
	private void blowUp () {
		
		Debug.Log ("boom");
		detonator.Explode();
		detonated = true;
		
		
		//hide and disable collision on destroyed objects
		foreach (GameObject g in objectsToDestroy)
		{
			g.renderer.enabled = false;
			// Listed objects may lack a collider, so only their renderer is required.
			if (g.collider != null) {
				g.collider.enabled = false;
			}
		}
		
		//disable render
		this.gameObject.renderer.enabled = false;
		timer.gameObject.SetActive (false);
	}
}
