/*
 * Keeps the coin total shown in this object's Text and counts green coins. Start enables only the
 * green-coin set for the current difficulty. AddCoins adds to the total, picks a pitch by amount
 * and plays the sound. AddGreenCoin returns the running green count and, at four, schedules
 * LevelUp a second later, which ticks a quest image and labels the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsManager : MonoBehaviour {

	private int coinCount;
	private int greenCointCount;
	private Text coinText;

	public GameObject normalGreenCoins;
	public GameObject hardGreenCoins;
	public GameObject veryHardGreenCoins;
	public GameObject evilGreenCoins;

	private AudioSource coinSound;

	// Use this for initialization
	void Start () {
		coinSound = gameObject.GetComponent<AudioSource>();
		coinCount = 0;
		greenCointCount = 0;
		switch(GlobalVars.difficultySetting)
		{
			case GlobalVars.DifficultySetting.NORMAL:
			normalGreenCoins.SetActive(true);
			break;
			case GlobalVars.DifficultySetting.HARD:
			hardGreenCoins.SetActive(true);
			break;
			case GlobalVars.DifficultySetting.VERY_HARD:
			veryHardGreenCoins.SetActive(true);
			break;
			case GlobalVars.DifficultySetting.EVIL:
			evilGreenCoins.SetActive(true);
			break;
		}
		coinText = GetComponent<Text>();
		coinText.text = coinCount.ToString();
	}

	public void AddCoins(int coinsToAdd) {
		coinCount += coinsToAdd;
		coinText.text = coinCount.ToString();
		// Pitch is set only for 1 and 25; any other amount keeps the last pitch used.
		switch (coinsToAdd)
		{
		case 1:
			coinSound.pitch = 1f;
			break;
		case 25:
			coinSound.pitch = 1.25f;
			break;
		}
		coinSound.Play();
	}

	public int AddGreenCoin(){
		greenCointCount++;
		// Equality means a fifth green coin does not run LevelUp again.
		if (greenCointCount == 4) {
			Invoke("LevelUp", 1.0f);
		}
		return greenCointCount;
	}

	public int GetCoins() {
		return coinCount;
	}

	private void LevelUp() {
		// Needs a RacingEvent object with a RacingManager in the scene; it is looked up on each
		// call.
		QuestManager qm = GameObject.Find("RacingEvent").GetComponent<RacingManager>().questManager;
		GameObject player = GameObject.Find("RacingEvent").GetComponent<RacingManager>().player;

		qm.changeImageToTick(8);
		Point point = player.AddComponent<Point>();
		point.value = "lvl up!";
		point.UseColour(Color.red);
	}
}
