using UnityEngine;

/// <summary>
/// Spawns animals at random points up to maxSpawnAmount, some with a gold skin that grants a life
/// when captured.
/// </summary>
public class AnimalSpawnManager : MonoBehaviour {
	public int maxSpawnAmount;
	public float spawnFreqSeconds;
	public Transform[] spawnPoints;
	
	public int currentSpawned;
	public GameObject animal;
	
	public Material[] goldSkinMaterials;
	
	private int extraLifeChance = 5;
	
	// Use this for initialization
	void Start () {
		InvokeRepeating("spawnAnimal", spawnFreqSeconds, spawnFreqSeconds);
	}
	
	private void spawnAnimal() {
		if (currentSpawned >= maxSpawnAmount) {
			return;
		}
		int spawnIndex = Random.Range(0, spawnPoints.Length);
		GameObject spawnedDinosaur = (GameObject) Instantiate (animal, spawnPoints[spawnIndex].position, spawnPoints[spawnIndex].rotation);
		
		// Check to see if we're going to grant a 1UP
		if(nextDinoGives1Up ()) {
			// Set the skin's material to be gold!
			spawnedDinosaur.GetComponentInChildren<SkinnedMeshRenderer>().materials = goldSkinMaterials;					
		}
		
		currentSpawned += 1;
	}
	
	private bool nextDinoGives1Up() {
		// The first spawn has a 1-in-5 chance of gold; each gold spawn widens the odds by 5 more
		// (1 in 10, then 1 in 15, ...).
		int lifeChance = Random.Range(0, extraLifeChance);
		if(lifeChance == 0) {
			extraLifeChance += 5;
			return true;
		} else {
			return false;
		}
	}
}
