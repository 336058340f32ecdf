/*
 * A lava rock that kills the player on contact and can be knocked away by the player's attack.
 * Once knocked away, it damages the boss. Each ending hit plays a pre-built child explosion and
 * removes the rock two seconds later.
 */
using UnityEngine;

public class LavaRockCollision : MonoBehaviour {

	public GameObject explosionPrefab;
	public Death deathController;
	public GameObject mainCamera;
	private GameObject explosionInstance;

	void Start(){
		deathController = GameObject.Find("DeathController").GetComponent<Death>();
		mainCamera = GameObject.Find("Main Camera");


		//instantiate explosion prefab, attach to rock;
		//Make sure is disabled before use!

		explosionInstance = (GameObject)	Instantiate(explosionPrefab, gameObject.transform.position, Quaternion.identity);
		explosionInstance.transform.SetParent(gameObject.transform);
		explosionInstance.GetComponent<Detonator>().explodeOnStart = false;


	}
	
	void Update(){
		// Rocks that fall below y = -10 are removed.
		if (gameObject.transform.position.y < -10) {
			Destroy(gameObject);
		}
	}


	void OnTriggerEnter(Collider other) {

		GameObject player = GameObject.FindWithTag("Player");

		if (other.gameObject.tag == "Player") {
			Debug.Log("hit by rock");
			explosionInstance.GetComponent<Detonator>().Explode();
			// Only the renderer is hidden, so the child explosion keeps playing until the delayed
			// Destroy removes it along with the rock.
			gameObject.GetComponent<Renderer>().enabled = false;
			Destroy(gameObject, 2);

			// While the main camera is inactive, the player survives the hit.
			if(mainCamera.activeSelf) {
				deathController.Die();
			} else {
				Debug.Log("saved by camera");
			}
		}

		if(other.gameObject.tag == "PlayerAttackHitBox" && player.animation["Allosaurus_Attack02"].enabled) {
			Vector3 shotForce = (player.transform.forward * 1000);
			Vector3 upForce = new Vector3(0f, 1250f, 0f);
			gameObject.rigidbody.AddForce(shotForce);
			gameObject.rigidbody.AddForce(upForce);
			// Green doubles as the deflected flag that the Boss check below reads.
			gameObject.renderer.material.color = Color.green;

		}

		if(other.gameObject.tag == "Boss" && gameObject.renderer.material.color == Color.green) {
			ApocalypseEvent boss = GameObject.Find("Apocalypse Event").GetComponent<ApocalypseEvent>();
			
			
			
			Debug.Log("hit the boss");
			explosionInstance.GetComponent<Detonator>().Explode();
			gameObject.GetComponent<Renderer>().enabled = false;
			Destroy(gameObject, 2);
			
			boss.damageBoss();
			
		}

	}


}
