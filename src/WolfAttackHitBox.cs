/*
 * Kills the player through the DeathController on contact, but only while the wolf's attack clip
 * is enabled; touching a wolf that is not attacking does nothing.
 */
using UnityEngine;

public class WolfAttackHitBox: MonoBehaviour {
	private const string ATTACK_ANIMATION_NAME = "Allosaurus_Attack02";
	
	public Animation animation;
	Death deathController;
	
	void Start () {
		deathController = GameObject.Find("DeathController").GetComponent<Death>();
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player" && animation[ATTACK_ANIMATION_NAME].enabled){
			deathController.Die();
		}		
	}
}
