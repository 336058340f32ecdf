/*
 * A spinning coin that credits the player on contact. With a rigidbody it spins by torque,
 * flickers after 15 s and is destroyed at 20 s; without one it rotates each frame. Touching it
 * adds 1 coin, or 25 if green, shows a label and hides the coin. A green coin also schedules its
 * count toward the four-coin total a second later.
 */
using UnityEngine;


public class CollectCoin : MonoBehaviour
{

	private GameObject player;
	private CoinsManager coinsManager;
	public Color coinColour;
	public Vector3 rotationSpeed = new Vector3(0, 1, 0);
	private float flickerRate = 0.05f;
	/// <summary>
	/// Blinks for the last 5 s, toggling every 0.05 s, about 100 toggles.
	/// </summary>
	private float coinLifeTimeBeforeFlicker = 15;
	private float coinTotalLifeTime = 20f;
	private AudioClip coinAudioClip;

	// Use this for initialization
	void Start ()
	{
		// Setting the colour through renderer.material gives this coin its own material instance.
		renderer.material.SetColor ("_Color", coinColour);
		player = GameObject.Find ("RacingEvent").GetComponent<RacingManager>().player;

		coinAudioClip = GameObject.Find("Coins").GetComponent<AudioSource>().clip;
		coinsManager = GameObject.Find ("Coin Text").GetComponent<CoinsManager> ();
		transform.Rotate (rotationSpeed);
		if (rigidbody != null) {
			rigidbody.AddTorque (rotationSpeed);

			Destroy (gameObject, coinTotalLifeTime);

			InvokeRepeating("flicker", coinLifeTimeBeforeFlicker, flickerRate);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (rigidbody == null) {
			transform.Rotate (rotationSpeed);
		}

	}

	void OnTriggerEnter (Collider other)
	{
		// Matches by name, so any object with the player's name collects the coin.
		if (other.gameObject.name == player.name) {
			int coinsToAdd = 1;
			// An exact colour match, so only an inspector colour of exactly (0, 1, 0, 1) counts as
			// green.
			if (coinColour == Color.green) {
				Invoke ("DisplayGreenCoinCollect", 1.0f);
				coinsToAdd = 25;
			}
			coinsManager.AddCoins (coinsToAdd);

			string pointString = "Coin";
			if (coinsToAdd != 1)
				pointString += "s";

			Point point = player.AddComponent<Point> ();
			point.value = "+" + coinsToAdd + " " + pointString;
			point.UseColour (Color.yellow);
			gameObject.SetActive (false);
		}
	}

	void DisplayGreenCoinCollect() {
		Debug.Log ("show green coin get");
		int greenCoinCount = coinsManager.AddGreenCoin ();
		Point point = player.AddComponent<Point> ();
		// The third green coin, for example, shows "3 of 4".
		point.value = greenCoinCount.ToString() + " of 4";
		point.UseColour (Color.green);
		Destroy (gameObject);
	}

	void flicker(){
		gameObject.renderer.enabled = !gameObject.renderer.enabled;
	}
}
