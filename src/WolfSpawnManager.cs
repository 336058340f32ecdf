/*
 * Every spawnInterval seconds, starting one interval after Start, spawns a wolf at a random spawn
 * point until currentWolves reaches maxWolves; difficulty sets both values. Nothing in this class
 * lowers currentWolves, so once the cap is reached, no more wolves spawn from here.
 */
using System;
using UnityEngine;

public class WolfSpawnManager : MonoBehaviour {
	public GameObject wolfPrefab;
	public int maxWolves;
	public int currentWolves;
	public float spawnInterval;
	public GameObject[] spawnPoints;
	
	void Start () {
		//Set params for each dif: max, total, spawnInterval
		switch(GlobalVars.difficultySetting)
		{
		case(GlobalVars.DifficultySetting.NORMAL):
			maxWolves = 5;
			spawnInterval = 60;
			break;
		case(GlobalVars.DifficultySetting.HARD):
			maxWolves = 10;
			spawnInterval = 45;
			break;
		case(GlobalVars.DifficultySetting.VERY_HARD):
			maxWolves = 20;
			spawnInterval = 30;
			break;
		case(GlobalVars.DifficultySetting.EVIL):
			maxWolves = 25;
			spawnInterval = 20;
			break;
		}
		
		InvokeRepeating("SpawnWolf", spawnInterval, spawnInterval);
	}
	
	void SpawnWolf(){
		if(currentWolves >= maxWolves){
			return;
		}
		// The int Random.Range excludes its upper bound, so index runs from 0 to
		// spawnPoints.Length - 1.
		int index = UnityEngine.Random.Range(0, spawnPoints.Length);
		
		Instantiate(wolfPrefab, spawnPoints[index].transform.position,
		            spawnPoints[index].transform.rotation);
		currentWolves++;
	}
}
