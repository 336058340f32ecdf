/*
 * Runs the level-clear screen. BeginEvent hides the HUD and player, walks the victory character to
 * its destination under the victory camera, and records the run time and, outside APOCALYPSE, the
 * ranking and merged achievements. Timed Invokes then reveal the results step by step and open a
 * two-option menu. While the menu is active, Update moves and confirms the selection and OnGUI
 * draws the name field. Option 0 submits the score to the dreamlo leaderboard, then loads the main
 * menu after a dotted loading text. Option 1 loads it at once.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class LevelClearEventManager : MonoBehaviour {

	public GameObject mainHudCanvas;
	public GameObject levelClearCanvas;
	public Image panelBackground;
	public Image resultsPanel;
	/// <summary>
	/// Used by index: 0 is the title and 1 and 2 are a label and value reused for rating, bonus and
	/// final score. 3 and 4 show the time, 5 the message, 6 and 7 the menu entries and 8 the
	/// loading text, so at least nine entries are needed.
	/// </summary>
	public Text[] textObjects;
	public Text[] menuOptions;
	public GameObject player;
	public GameObject victoryPlayer;
	public CameraManager camManager;
	public Transform victoryDestination;
	public MusicManager musicManager;
	public RectTransform nameField;
	public float backgroundTransitionSpeed;
	public float backgroundTransitionInterval;

	private bool menuActive = false;
	private int currentSelection = 0;
	private bool scoreSubmitted = false;
	private Color defaultMenuTextColour = Color.white;
	private Color menuTextFlashColour = Color.red;
	private float menuFlashRate = 0.2f;
	/// <summary>
	/// Expected order is 0 for the reveal sound, 1 for moving the selection and 2 for confirming,
	/// so this object needs at least three AudioSources.
	/// </summary>
	private AudioSource[] levelClearSoundEffects;
	private dreamloLeaderBoard leaderBoard;
	private string playerName = "Player1";
	private string previousPlayerName = string.Empty;
	private Rect nameRect;
	private int difficultyBonus;
	private int loadingTime = 0;


	void Start() {
		leaderBoard = dreamloLeaderBoard.GetSceneDreamloLeaderboard();
		levelClearSoundEffects = gameObject.GetComponents<AudioSource>();
		musicManager.playTrack(1, true);
		// The bonus added to the ranking for the shown and submitted score is 0, 10, 20, 30 or 50,
		// from NORMAL to APOCALYPSE.
		switch (GlobalVars.difficultySetting) {
			case GlobalVars.DifficultySetting.NORMAL:
				difficultyBonus = 0;
				break;
			case GlobalVars.DifficultySetting.HARD:
				difficultyBonus = 10;
				break;
			case GlobalVars.DifficultySetting.VERY_HARD:
				difficultyBonus = 20;
				break;
			case GlobalVars.DifficultySetting.EVIL:
				difficultyBonus = 30;
				break;
			case GlobalVars.DifficultySetting.APOCALYPSE:
				difficultyBonus = 50;
				break;
			
		}

	}

	void Update() {
		if(menuActive) {
			// With only two options, either arrow flips the selection between 0 and 1.
			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow)) {
				// In the web player, showMenu pins the selection to 1, so only leaving is
				// possible.
				if (Application.isWebPlayer)
					return;


				switch(currentSelection) {
					case 0:
						currentSelection = 1;
						Debug.Log("C" + currentSelection);
						levelClearSoundEffects[1].Play();
						break;
					case 1:
						currentSelection = 0;
						Debug.Log("D" + currentSelection);
						levelClearSoundEffects[1].Play();
						break;
				}
			}

			if(Input.GetKeyDown(KeyCode.Return)) {
				switch(currentSelection) {
					case 0:
						// Clearing menuActive stops further input and hides the name field while
						// the loading text runs.
						if(!scoreSubmitted) {
							submitScore();
							scoreSubmitted = true;
							menuActive = false;
						}
						break;
					case 1:
						levelClearSoundEffects[2].Play();
						Application.LoadLevel("mainmenu");
						break;
				}
			}
		}
	}

	void OnGUI() {
		if (menuActive && !Application.isWebPlayer) {
			previousPlayerName = playerName;

			//Get screen position from world position
			Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(null, nameField.position);

			//Create our Rect for the textfield
			nameRect.width = 100;
			nameRect.height = 22;
			nameRect.x = screenPos.x;
			// GUI rects measure y from the top, while screen points measure from the bottom. At a
			// screen height of 600, a point at y 100 gives a rect y of 500.
			nameRect.y = (Screen.height - screenPos.y);
			
			//use a text field, pass in the nameRect so we can stay with our Text Object
			//8 is the number of characters we want to limit the textfield to
			playerName = GUI.TextField(nameRect, playerName, 8);
			// Any edit that adds a non-alphanumeric character is undone by restoring the name from
			// before this frame's edit. An empty name still matches.
			Regex regexItem = new Regex("^[a-zA-Z0-9]*$");
			if (!regexItem.IsMatch(playerName))
				playerName = previousPlayerName;
		}
	}

	public void BeginEvent() {
		gameObject.SetActive(true);
		mainHudCanvas.SetActive(false);
		InvokeRepeating("transitionPanelColour", 0f, backgroundTransitionInterval);
		player.SetActive(false);
		victoryPlayer.GetComponent<NavMeshAgent>().SetDestination(victoryDestination.position);
		camManager.switchToVictoryCamera();

		//display time elapsed
		System.TimeSpan t = System.TimeSpan.FromSeconds(Time.timeSinceLevelLoad);

		if(GlobalVars.difficultySetting != GlobalVars.DifficultySetting.APOCALYPSE) {
			QuestManager qm = GameObject.Find("RacingEvent").GetComponent<RacingManager>().questManager;
			qm.refreshRankingText();

			// The ranking appears here first. showDifficultyBonus and showFinalScore later
			// overwrite the same two texts.
			textObjects[2].text = QuestManager.ranking.ToString();

			QuestManager.ticks = t.Ticks;
			textObjects[4].text = new System.DateTime(QuestManager.ticks).ToString("HH\\:mm\\:ss\\.ff");

			Debug.Log(QuestManager.ticks.ToString ());

			updateAchievements();
		} else {
			// APOCALYPSE shows a ranking of 0 and leaves saved achievements untouched.
			textObjects[2].text = "0";

			QuestManager.ticks = t.Ticks;
			textObjects[4].text = new System.DateTime(QuestManager.ticks).ToString("HH\\:mm\\:ss\\.ff");
		}


		// Reveal timeline in seconds after BeginEvent: title 2, rating 4, bonus 4.5, final score
		// 5, time 6, message 7, menu 8.5.
		Invoke("showTitle", 2);
		Invoke("showPanelAndRating", 4);
		Invoke ("showDifficultyBonus", 4.5f);
		Invoke ("showFinalScore", 5);
		Invoke("showTime", 6);
		Invoke("showMessage", 7);
		Invoke("showMenu", 8.5f);
	}

	void transitionPanelColour() {
		// Each call closes a fixed fraction of the remaining gap to black. With fixedDeltaTime
		// 0.02 and speed 5, that is 10 percent per call. The repeat stops once the colour equals
		// black.
		panelBackground.color = Color.Lerp(panelBackground.color, Color.black, Time.fixedDeltaTime * backgroundTransitionSpeed);

		if(panelBackground.color == Color.black) {
			CancelInvoke("transitionPanelColour");
		}
	}

	void showTitle() {
		textObjects[0].enabled = true;
		levelClearSoundEffects[0].Play();
	}

	void showPanelAndRating() {
		resultsPanel.enabled = true;
		textObjects[1].enabled = true;
		textObjects[2].enabled = true;
		levelClearSoundEffects[0].Play();
	}

	void showDifficultyBonus() {
		textObjects[1].text = "Difficulty Bonus:";
		textObjects[2].text = difficultyBonus.ToString();
		levelClearSoundEffects[0].Play();
	}

	void showFinalScore() {
		textObjects[1].text = "Final Score:";
		// The same ranking-plus-bonus sum that submitScore sends.
		textObjects[2].text = (QuestManager.ranking + difficultyBonus).ToString();
		levelClearSoundEffects[0].Play();
	}

	void showTime() {
		textObjects[3].enabled = true;
		textObjects[4].enabled = true;
		levelClearSoundEffects[0].Play();
	}

	void showMessage() {
		textObjects[5].enabled = true;
		levelClearSoundEffects[0].Play();
	}

	void showMenu() {
		textObjects[6].enabled = true;
		textObjects[6].color = defaultMenuTextColour;
		if (Application.isWebPlayer) {
			textObjects[6].text = "Unable to submit score via WebPlayer version :(";
			textObjects[6].color = Color.grey;
			// Submitting is not possible in the web player, so the selection starts on the return
			// option.
			currentSelection = 1;
		}
		textObjects[7].enabled = true;
		textObjects[7].color = defaultMenuTextColour;
		levelClearSoundEffects[0].Play();
		menuActive = true;
		Screen.showCursor = true;
		InvokeRepeating("menuFlash", 0f, menuFlashRate);
	}

	void menuFlash() {
		for(int x=0; x<menuOptions.Length; x++) {
			Text currItem = menuOptions[x];
			// The selected option alternates between white and red on each call, and every other
			// option is reset to white.
			if(x == currentSelection) {
				
				if(currItem.color == defaultMenuTextColour) {
					currItem.color = menuTextFlashColour;
				}
				else {
					currItem.color = defaultMenuTextColour;
				}
			}
			else {
				currItem.color = defaultMenuTextColour;
				if (Application.isWebPlayer) {
					textObjects[6].color = Color.grey;
				}
			}
		}
	} 

	void submitScore() {
		if (scoreSubmitted)
			return;
		
		levelClearSoundEffects[2].Play();
		Debug.Log("Submitted score");
		// TimeSpan ticks are 100 ns, so dividing by ten million gives seconds. For example,
		// 1,255,000,000 ticks is 125.5 s, which Math.Round's default round-to-even rule makes 126.
		double seconds = QuestManager.ticks / 10000000.0;
		leaderBoard.AddScore(playerName, QuestManager.ranking + difficultyBonus, (int) System.Math.Round(seconds));
		textObjects[8].enabled = true;
		InvokeRepeating("displayLoadingSequence", 0.5f, 0.5f);
	}

	void displayLoadingSequence() {
		textObjects[8].text += ".";
		// The tenth call, 5 s after submitting, loads the main menu once ten dots have been added.
		loadingTime++;

		if(loadingTime == 10) {
			CancelInvoke("displayLoadingSequence");
			Application.LoadLevel("mainmenu");
		}
	}

	void updateAchievements() {

		//write a new set, setting any achievement to unlocked if was unlocked in either the preivous or just-completed run

		string previousAchievements = string.Empty;

		switch(GlobalVars.difficultySetting){
		case GlobalVars.DifficultySetting.NORMAL:
			previousAchievements= PlayerPrefs.GetString(GlobalVars.NORMAL_ACHIEVEMENTS_KEY_NAME);
			break;
		case GlobalVars.DifficultySetting.HARD:
			previousAchievements= PlayerPrefs.GetString(GlobalVars.HARD_ACHIEVEMENTS_KEY_NAME);
			break;
		case GlobalVars.DifficultySetting.VERY_HARD:
			previousAchievements= PlayerPrefs.GetString(GlobalVars.VERY_HARD_ACHIEVEMENTS_KEY_NAME);
			break;
		case GlobalVars.DifficultySetting.EVIL:
			previousAchievements= PlayerPrefs.GetString(GlobalVars.EVIL_ACHIEVEMENTS_KEY_NAME);
			break;
		// Other settings read nothing here and save nothing in the matching switch below.
		default:
			break;
		}

		string currentAchievements = GameObject.Find("RacingEvent").GetComponent<RacingManager>().questManager.getAchievementsAsString();

		Debug.Log("previous achievements = " + previousAchievements);
		Debug.Log("current achievements = " + currentAchievements);

		string newSet = string.Empty;

		// A missing key returns an empty string, which counts as nothing unlocked yet.
		previousAchievements = previousAchievements.PadRight(10, '0');
		// Merges position by position: a slot is unlocked if either string has '1' there. For
		// example, previous 1000000000 and current 0100000000 give 1100000000. The current string
		// must have at least ten characters.
		for(int i=0; i<10; i++){
			string newChar = string.Empty;
			if(previousAchievements[i] == '1' || currentAchievements[i] == '1'){
				newChar = "1";
			}
			else{
				newChar = "0";
			}
			newSet += newChar;
		}

		switch(GlobalVars.difficultySetting){
		case GlobalVars.DifficultySetting.NORMAL:
			PlayerPrefs.SetString(GlobalVars.NORMAL_ACHIEVEMENTS_KEY_NAME, newSet);
			break;
		case GlobalVars.DifficultySetting.HARD:
			PlayerPrefs.SetString(GlobalVars.HARD_ACHIEVEMENTS_KEY_NAME, newSet);
			break;
		case GlobalVars.DifficultySetting.VERY_HARD:
			PlayerPrefs.SetString(GlobalVars.VERY_HARD_ACHIEVEMENTS_KEY_NAME, newSet);
			break;
		case GlobalVars.DifficultySetting.EVIL:
			PlayerPrefs.SetString(GlobalVars.EVIL_ACHIEVEMENTS_KEY_NAME, newSet);
			break;
		default:
			break;
		}

		PlayerPrefs.Save ();
	}

}
