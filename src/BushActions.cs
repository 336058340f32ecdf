/*
 * Lets the player harvest a bush by attacking it. While the attack hitbox stays in the bush's
 * trigger and the attack clip is playing, the bush shrinks by a fixed step per physics call. When
 * it reaches the harvested size, it clamps there, stops responding and launches one coin upward.
 */
using UnityEngine;

public class BushActions : MonoBehaviour {
	//input
	public float bushStartSize = 2.0f;
	public float bushShrinkRate = 10.0f;
	public float bushHarvestedSize = 0.5f;
	//in game object
	private Animation playerAnimation;
	public GameObject bushCoin;
	//strings
	private const string ATTACK_ANIM_NAME = "Allosaurus_Attack02";
	//counters
	private float currentBushSize;
	/// <summary>
	/// Shrink per physics step: at a rate of 10 and a 0.02 s fixed step this is 0.2, so going from
	/// 2.0 to 0.5 takes 8 steps.
	/// </summary>
	private float rawBushShrinkRate;

	private bool bushHarvested;
	// Use this for initialization
	void Start () {
		playerAnimation = GameObject.Find("Player").animation;
		currentBushSize = bushStartSize;
		rawBushShrinkRate = Time.fixedDeltaTime * bushShrinkRate;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerStay(Collider other){
	 	// The harvested flag stops further shrinking and a second coin.
	 	if(other.gameObject.tag == "PlayerAttackHitBox" && isPlayerAttacking() && !bushHarvested){
			changeBushSize();
		}
	}
	
	bool isPlayerAttacking(){
		// An attack counts only while that clip's animation state is enabled.
		return playerAnimation[ATTACK_ANIM_NAME].enabled;
	}
	
	void changeBushSize(){
		currentBushSize -= rawBushShrinkRate;
		Debug.Log(currentBushSize);
		
		if(currentBushSize <= bushHarvestedSize){
			currentBushSize = bushHarvestedSize;
			bushHarvested = true;
			Debug.Log("harvested");
			spitOutCoin();
		}
		// Scale comes from currentBushSize, not the transform, so the first hit resets the bush to
		// a size based on bushStartSize whatever its placed scale.
		transform.localScale = new Vector3(currentBushSize, currentBushSize, currentBushSize);
	}
	
	void spitOutCoin(){
		GameObject gameobject = (GameObject)Instantiate(bushCoin, transform.position, Quaternion.identity);
		gameobject.rigidbody.AddForce(new Vector3(0,384.16f,0));
	}
}
