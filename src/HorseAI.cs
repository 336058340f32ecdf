/*
 * Moves the horse forward at horseSpeed units per second and loops it around horsePathLocations,
 * turning to face the next waypoint once it is within 7 units of the current one.
 */
using UnityEngine;

public class HorseAI : MonoBehaviour {
	
	public int horseSpeed;
	
	public GameObject[] horsePathLocations;
	public GameObject[] defaultHorsePathLocations;
	
	public Vector3 nextLocation;
	public int nextLocationIndex;
	
	// Use this for initialization
	void Start () {
		nextLocationIndex = 0;
		nextLocation = horsePathLocations[nextLocationIndex].transform.position;
		
		this.gameObject.transform.LookAt(nextLocation);
	}
	
	// Update is called once per frame
	void Update () {
		// The local forward is the facing set by the last LookAt, so the horse heads straight at
		// the chosen waypoint.
		this.gameObject.transform.position += this.gameObject.transform.TransformDirection(Vector3.forward) * horseSpeed * Time.deltaTime;
		
		if (Vector3.Distance(this.gameObject.transform.position, nextLocation) < 7)
		{
			nextLocationIndex++;
			
			// After the last waypoint the index returns to 0, so with 4 points the order is 0, 1,
			// 2, 3, 0.
			if (nextLocationIndex == horsePathLocations.Length)
			{
				nextLocationIndex = 0;
			}
			
			nextLocation = horsePathLocations[nextLocationIndex].transform.position;
			this.gameObject.transform.LookAt(nextLocation);
		}
	}
}
