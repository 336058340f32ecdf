/*
 * When the player's attack hitbox enters this trigger while the attack clip is playing, this swaps
 * the enemy for a death-animation copy and counts the kill in a tally shared by all enemies. It
 * then marks the kill quest at the target count, and after the animation removes both objects and
 * scatters coins.
 */
using UnityEngine;

public class KillEnemy : MonoBehaviour {

	private const string ATTACK_ANIM_NAME = "Allosaurus_Attack02";

	private Animation playerAnimation;

	public GameObject DeathPrefab;

	private GameObject deathEnemy; //instance of prefab used when player kills enemy

	public string deathAnimationName;
	public GameObject enemy;

	public GameObject spawnCoinPrefab;

	public float deathSpeed;
	public int coinsToSpitOut;

	/// <summary>
	/// Static, so every KillEnemy shares one tally. questKillCountReq is set at level start by
	/// LevelStartup.
	/// </summary>
	public static int enemiesKilled = 0;
	public static int questKillCountReq;

	void Start(){

		playerAnimation = GameObject.Find("RacingEvent").GetComponent<RacingManager>().player.animation;

	}

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "PlayerAttackHitBox" && isPlayerAttacking()){
			Debug.Log("kill enemy");
			killEnemy ();
		}

	}


	private bool isPlayerAttacking() {
		// Because the clip's enabled state is checked, hitbox contact outside an attack does
		// nothing.
		return playerAnimation[ATTACK_ANIM_NAME].enabled;
	}

	private void killEnemy(){
		deathEnemy = Instantiate (DeathPrefab) as GameObject;

		//control death speed
		deathEnemy.animation[deathAnimationName].speed = deathSpeed;

		deathEnemy.transform.position = enemy.transform.position;
		deathEnemy.transform.rotation = enemy.transform.rotation;

		enemy.SetActive(false);

		enemiesKilled++;
		//Displays Quest Progress for the Defeat Enemies Quest
		if(enemiesKilled == questKillCountReq){
			QuestManager questManager = GameObject.Find("RacingEvent").GetComponent<RacingManager>().questManager;
			GameObject player = GameObject.Find("RacingEvent").GetComponent<RacingManager>().player;
			questManager.changeImageToTick(4);
			Point pointsText = player.AddComponent<Point>();
			pointsText.value = "lvl up!";
			pointsText.UseColour(Color.red);
		}

		// Waits for the rescaled clip plus one second. A 2 s clip at deathSpeed 2 gives 2/2 + 1 =
		// 2 s.
		Invoke ("deSpawnEnemy", deathEnemy.animation[deathAnimationName].length/deathSpeed + 1);
	}

	private void deSpawnEnemy(){

		if(enemy.name.Contains("Wolf")){
			GameObject.Find ("Enemy Spawn Manager").GetComponent<WolfSpawnManager>().currentWolves--;
		}


		Destroy (enemy);
		Destroy (deathEnemy);

		//Spawn coins on kill
		for (int i = 0; i<coinsToSpitOut; i++) {
			spitOutCoin();
		}


	}

	private void spitOutCoin(){
		GameObject coin = (GameObject)Instantiate (spawnCoinPrefab, transform.position, Quaternion.identity);
		// Random horizontal and depth forces in either direction, with an upward force to make it bounce
		float force1 = 96.04f*Random.Range (5.0f,20.0f);
		if(Random.Range (0,2) == 1) {
			force1 *= -1;
		}
		float force2 = 96.04f*Random.Range (4.0f,7.0f);
		float force3 = 96.04f*Random.Range (5.0f,20.0f);
		if(Random.Range (0,2) == 1) {
			force3 *= -1;
		}
		Vector3 shotForce = new Vector3(force1, force2, force3);
		Debug.Log (shotForce);
		coin.rigidbody.AddForce(shotForce);
	}

}
