/*
 * Keeps capture combos and score. Each capture refills the cooldown and adds to the combo, and the
 * first capture of a combo starts cooldownTimer, which repeats every 1/cooldownTicksPerSecond
 * seconds. When the cooldown runs out, the combo is paid as points, the score and combo quests are
 * checked, and the combo resets. score is static, so it is shared across instances and kept
 * between scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoringManager : MonoBehaviour {
	
	private int captureCombo = 0;
	public float maxCooldownTime; //Set this to the exact time the combo slider should run in seconds
	public int cooldownTicksPerSecond; //Set  this to a high number for increased smoothness and accuracy
	public Slider comboSliderDisplay;
	public Text captureComboText;
	public Text scoreText;
	public GameObject player;
	public QuestManager questManager;
	
	private float cooldownTickInterval;
	private float cooldownTimeRemaining;
	public static int score = 0;
	
	public int babyScore;
	public int beastScore;
	public int comboQuest;
	
	public Text babyScoreText;
	public Text beastScoreText;
	public Text comboQuestText;
	
	private int baseBonus;

	
	private bool babyScoreReached = false;
	private bool beastScoreReached = false;
	private bool comboQuestReached = false;
	
	private AudioSource[] scoreSounds;
	
	// Use this for initialization
	void Start () {
		cooldownTimeRemaining = 0;
		// At 50 ticks per second the interval is 0.02 seconds.
		cooldownTickInterval = 1f / cooldownTicksPerSecond;
		comboSliderDisplay.maxValue = maxCooldownTime;
		scoreSounds = gameObject.GetComponents<AudioSource>();
		
		switch (GlobalVars.difficultySetting) {
		case GlobalVars.DifficultySetting.NORMAL:
			babyScore = 500;
			beastScore = 1500;
			comboQuest = 4;
			baseBonus = 50;
			break;
		case GlobalVars.DifficultySetting.HARD:
			babyScore = 1000;
			beastScore = 3000;
			comboQuest = 5;
			baseBonus = 60;
			break;
		case GlobalVars.DifficultySetting.VERY_HARD:
			babyScore = 2000;
			beastScore = 5000;
			comboQuest = 6;
			baseBonus = 70;
			break;
		case GlobalVars.DifficultySetting.EVIL:
			babyScore = 5000;
			beastScore = 10000;
			comboQuest = 7;
			baseBonus = 80;
			break;
		}
		
		// Appended to the label's existing text.
		babyScoreText.text += babyScore.ToString();
		beastScoreText.text += beastScore.ToString();
		comboQuestText.text += comboQuest.ToString();
	}
	
	public void captureTriggered(bool give1Up) {
		cooldownTimeRemaining = maxCooldownTime;
		captureCombo++;
		captureComboText.text = captureCombo.ToString();
		// Later captures only refill the cooldown, which lengthens the combo without starting a
		// second timer.
		if (captureCombo == 1) {
			InvokeRepeating("cooldownTimer", cooldownTickInterval, cooldownTickInterval);
		}
		
		Point point = player.AddComponent<Point>();
		point.UseColour(Color.yellow);
		point.value = "Combo " + captureCombo;
		
		// A 1UP overwrites the combo text and colour on the same Point, adds a life and leaves the
		// capture pitch unchanged.
		if (give1Up) {
			point.UseColour(Color.green);
			point.value = "1 UP!";
			scoreSounds[2].Play(); // 1 UP noise!
			GameObject.Find("Lives Text").GetComponent<livesManager>().AddLives(1);
		} else {
			// Each normal capture raises the note by 0.1; the payout resets it to 1.
			scoreSounds[0].pitch += .1f; // Current level of captures or the note to play!
			scoreSounds[0].Play(); // Capture noise!
		}
		
	}
	
	private void cooldownTimer() {
		cooldownTimeRemaining -= cooldownTickInterval;
		comboSliderDisplay.value = cooldownTimeRemaining;
		if (cooldownTimeRemaining <= 0) {
			// With combo 3 and baseBonus 50, the payout is 3 × 50 × 1.6 = 240, so longer combos
			// grow faster than linearly.
			int scoreToAdd = Mathf.RoundToInt( captureCombo *  baseBonus * (captureCombo * 0.2f + 1));
			score += scoreToAdd;
			
			// Check score requirements
			if (!babyScoreReached && score >= babyScore) {
				babyScoreReached = true;
				questManager.changeImageToTick(0);
				Invoke ("displayLevelUp", 1f);
			}
			
			if (!beastScoreReached && score >= beastScore) {
				beastScoreReached = true;
				questManager.changeImageToTick(1);
				Invoke ("displayLevelUp", 1f);
			}
			
			// The combo quest compares the combo length at payout, before it is reset.
			if (!comboQuestReached && captureCombo >= comboQuest) {
				comboQuestReached = true;
				questManager.changeImageToTick(2);
				Invoke ("displayLevelUp", 1f);
			}
			
			scoreText.text = score.ToString();
			
			Point point = player.AddComponent<Point>();
			point.value = "+" + scoreToAdd;
			point.UseColour(Color.yellow);
			
			scoreSounds[1].Play();	// Score noise!
			
			// Reset the score pitch
			scoreSounds[0].pitch = 1;
			
			captureCombo = 0;
			captureComboText.text = captureCombo.ToString();
			
			CancelInvoke("cooldownTimer");
		} 
	}
	
	private void displayLevelUp() {
		Point point = player.AddComponent<Point>();
		point.value = "lvl up!";
		point.UseColour(Color.red);
	}
}
