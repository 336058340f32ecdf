/*
 * Runs the keyboard-driven main menu: Update spins the backdrop, moves a wrapping selection index
 * through whichever Text array is current, and on Return hands that index to the action method for
 * the active menu. switchMenu swaps the current array, toggles the UI groups for the base,
 * difficulty and achievements menus, and resets the selection to 0. menuFlash, repeated from
 * Start, blinks the selected entry, while OnGUI draws extra immediate-mode text keyed on
 * lastSelection and currentSelection. Achievements are read from PlayerPrefs once, and their count
 * can lengthen the difficulty list before a game is started at the chosen difficulty.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour {

	public GameObject vehicle;
	public GameObject camera;
	
	public Vector3 vehicleRotationSpeed;
	public float cameraRotationSpeed;
	
	public float menuFlashSpeed;
	public Color menuTextFlashColour;
	public Color defaultMenuTextColour;
	
	public GameObject baseMenuOptionsGroup;
	public GameObject difficultyOptionsGroup;
	public GameObject achievementsOptionsGroup;
	public GameObject notesScrollBar;
	public GameObject notesScrollArea;
	public GameObject menuArea;
	public GameObject achievementsBox;
	
	public Text[] baseMenuOptions;
	public Text[] difficultyOptions;
	public Text extraDifficulty1;
	public Text extraDifficulty2;
	public Text[] achievementOptions;
	/// <summary>
	/// Refers to one of the three public arrays, so replacing difficultyOptions only takes effect
	/// the next time switchMenu assigns it here.
	/// </summary>
	private Text[] currentMenuOptions;
	
	//pop-ups
	private string leaderBoardDesc = "To view the leaderboard open this link in your browser (and allow any javascript to run).";
	private string leaderBoardText = "http://leaderboard.example/";
	
	private string creditText = "http://game-blog.example/";
	
	private System.DateTime apocalypseTime = new System.DateTime(2015,2,23);
	
	private CurrentActiveMenu currentActiveMenu;

	public RectTransform labelPos;
	public RectTransform textPos;
	
	private int currentSelection;
	/// <summary>
	/// The last base-menu choice acted on; OnGUI draws a pop-up for 1 or 3. It is not cleared by
	/// switchMenu, so it stays set until another choice overwrites it.
	/// </summary>
	private int lastSelection;
	
	private AudioSource[] menuAudioSources;
	
	//Achievements
	public GameObject[] normalAchievements;
	public GameObject[] hardAchievements;
	public GameObject[] veryHardAchievements;
	public GameObject[] evilAchievements;
	
	public Text achievementTotalText;
	public Text achievementTargetText;
	
	/// <summary>
	/// Makes loadAchievements run once per menu instance, so medals are activated once and
	/// difficultyOptions is lengthened only once.
	/// </summary>
	private bool achievementsLoaded = false;
	
	/// <summary>
	/// Number of '1' flags across the four stored strings, 0 to 40, kept for
	/// applyAchievementUnlocks.
	/// </summary>
	private int acheivementCount;
	
	public ScrollRect scrollRect;
	
	public RectTransform patchNotesRect;
	public RectTransform creditsRect;
	
	/// <summary>
	/// True while the scroll area shows patch notes; option 3 flips it and relabels itself with the
	/// name of the other view.
	/// </summary>
	private bool patchNotesDisplayed = true;
	
	public enum CurrentActiveMenu {
		BASE,
		DIFFICULTY,
		ACHIVEMENTS
	}
	
	void Start () {
		// Starts at once and repeats every menuFlashSpeed seconds, so a selected entry completes
		// one on/off blink every two intervals.
		InvokeRepeating("menuFlash",0,menuFlashSpeed);
		
		// Index 0 is played when the arrow keys move the selection and index 1 on most
		// confirmations.
		menuAudioSources = this.gameObject.GetComponents<AudioSource>();
		
		Screen.showCursor = true;
		
		currentMenuOptions = baseMenuOptions;
	}
	
	void OnGUI () {
		GUI.changed = false;
		
		Vector2 labelPosInScrnCoordsVEC2;
		labelPosInScrnCoordsVEC2 = RectTransformUtility.WorldToScreenPoint(null,labelPos.position);
		// WorldToScreenPoint with a null camera gives a bottom-left origin while GUI rectangles
		// use a top-left origin, so y is flipped; a point 100 px above the bottom of a 768 px
		// screen becomes y = 668.
		labelPosInScrnCoordsVEC2.Set(labelPosInScrnCoordsVEC2.x, Screen.height - labelPosInScrnCoordsVEC2.y);
		
		Vector2 textBoxPosInScrnCoordsVEC2;
		textBoxPosInScrnCoordsVEC2 = RectTransformUtility.WorldToScreenPoint(null,textPos.position);
		textBoxPosInScrnCoordsVEC2.Set(textBoxPosInScrnCoordsVEC2.x, Screen.height - textBoxPosInScrnCoordsVEC2.y);
		
		// In the base menu, choice 1 shows a description and a field with the leaderboard address,
		// and choice 3 shows a field with the credits address, both placed at the labelPos and
		// textPos anchors.
		if(currentActiveMenu == CurrentActiveMenu.BASE){
			if(lastSelection == 1){
				GUI.Label(new Rect(labelPosInScrnCoordsVEC2.x,labelPosInScrnCoordsVEC2.y,400,40), leaderBoardDesc);
				GUI.TextField(new Rect(textBoxPosInScrnCoordsVEC2.x,textBoxPosInScrnCoordsVEC2.y,400,31), leaderBoardText);
			}
			
			if(lastSelection == 3){
				GUI.TextField(new Rect(labelPosInScrnCoordsVEC2.x,labelPosInScrnCoordsVEC2.y,400,31), creditText);
			}
			
		}else if(currentActiveMenu == CurrentActiveMenu.DIFFICULTY && currentSelection == 4){
			// Shown only while the fifth difficulty entry is highlighted; it counts down from the
			// local clock to apocalypseTime.
			System.TimeSpan timeLeft = apocalypseTime.Subtract(System.DateTime.Now);
			// The remaining span is shown in whole days, hours, minutes and seconds, and stays at
			// zero once the date has passed.
			GUI.Label(new Rect(labelPosInScrnCoordsVEC2.x,labelPosInScrnCoordsVEC2.y,400,40), "The Apocalypse is coming in: "+ new System.TimeSpan(System.Math.Max(0, timeLeft.Ticks)).ToString("dd\\d\\ hh\\h\\ mm\\m\\ ss\\s"));
		}
	}
	
	void Update () {
		//animation
		camera.transform.RotateAround (Vector3.zero, Vector3.up, cameraRotationSpeed * Time.deltaTime);
		vehicle.transform.Rotate (vehicleRotationSpeed * Time.deltaTime);
	
		//controls
		if(Input.GetKeyDown(KeyCode.UpArrow)){
			currentSelection = currentSelection - 1;
			playClip(0);
		}
		if(Input.GetKeyDown(KeyCode.DownArrow)){
			currentSelection = currentSelection + 1;
			playClip(0);
		}
		
		// Wraps the index: moving up from 0 gives -1 and lands on the last entry, and with three
		// entries 2 + 1 = 3 wraps back to 0.
		if(currentSelection == -1){
			currentSelection = currentMenuOptions.Length-1;
		}
		if(currentSelection == currentMenuOptions.Length){
			currentSelection = 0;
		}
		
		// Each action method reads currentSelection, so the wrap above has to run before this
		// dispatch.
		if(Input.GetKeyDown(KeyCode.Return)){
			if(currentActiveMenu == CurrentActiveMenu.BASE){
				performBaseMenuActions();
			}else if(currentActiveMenu == CurrentActiveMenu.DIFFICULTY){
				performDifficultyMenuActions();
			}else if(currentActiveMenu == CurrentActiveMenu.ACHIVEMENTS){
				performAchievementsMenuActions();
			}
		}
		// Escape always returns to the base menu, which also resets the selection to 0.
		if(Input.GetKeyDown(KeyCode.Escape)){
			switchMenu(CurrentActiveMenu.BASE);
		}
	}
	
	void menuFlash () {
		
		// The selected entry swaps colour on each call and every other entry is forced back to the
		// default, which also clears a leftover flash after the selection moves.
		for(int i=0; i<currentMenuOptions.Length; i++){
			Text tex = currentMenuOptions[i];
			
			if(i == currentSelection){
				if(tex.color == defaultMenuTextColour){
					tex.color = menuTextFlashColour;
				}else{
					tex.color = defaultMenuTextColour;
				}
			}else{
				tex.color = defaultMenuTextColour;
			}
			
		}
		
	}
	
	void playClip (int i) {
		// Plays a one-shot copy of the clip at the origin at half volume, so several can overlap;
		// i must be a valid index into the AudioSource components.
		AudioSource.PlayClipAtPoint (menuAudioSources[i].clip, Vector3.zero, 0.5f);
	}
	
	/// <summary>
	/// Clears the static counters that persist across scene loads before the intro scene loads; the
	/// difficulty has to be stored in GlobalVars beforehand.
	/// </summary>
	void startGame () {
		//resets
		QuestManager.ranking = 0;
		QuestManager.ticks = 0;
		KillEnemy.enemiesKilled = 0;
		ScoringManager.score = 0;
		//go!!
		Application.LoadLevel ("intro");
	}
	
	/// <summary>
	/// Every branch sets the active menu and the array that is navigated, then shows or hides the
	/// groups. The notes area and menu area are hidden only for achievements, and the selection
	/// returns to 0 for every target.
	/// </summary>
	void switchMenu (CurrentActiveMenu newMenuToSwitchTo) {
		if(newMenuToSwitchTo == CurrentActiveMenu.DIFFICULTY){
		
			currentActiveMenu = CurrentActiveMenu.DIFFICULTY;
			currentMenuOptions = difficultyOptions;
			
			baseMenuOptionsGroup.SetActive(false);
			
			difficultyOptionsGroup.SetActive(true);

			notesScrollArea.SetActive(true);
			notesScrollBar.SetActive(true);
			
			menuArea.SetActive(true);
			
			achievementsOptionsGroup.SetActive(false);
			achievementsBox.SetActive(false);
			
		}else if(newMenuToSwitchTo == CurrentActiveMenu.BASE){
		
			currentActiveMenu = CurrentActiveMenu.BASE;
			currentMenuOptions = baseMenuOptions;
		
			baseMenuOptionsGroup.SetActive(true);
			
			difficultyOptionsGroup.SetActive(false);

			notesScrollArea.SetActive(true);
			notesScrollBar.SetActive(true);
			
			menuArea.SetActive(true);
			
			achievementsOptionsGroup.SetActive(false);
			achievementsBox.SetActive(false);
			
		}else if(newMenuToSwitchTo == CurrentActiveMenu.ACHIVEMENTS){
		
			currentActiveMenu = CurrentActiveMenu.ACHIVEMENTS;
			currentMenuOptions = achievementOptions;
		
			baseMenuOptionsGroup.SetActive(false);
			
			difficultyOptionsGroup.SetActive(false);

			notesScrollArea.SetActive(false);
			notesScrollBar.SetActive(false);
			
			menuArea.SetActive(false);
			
			achievementsOptionsGroup.SetActive(true);
			achievementsBox.SetActive(true);
			
			// Opening achievements straight from the base menu also loads them, so the counts
			// appear even if the difficulty menu was never opened.
			if(!achievementsLoaded){
				loadAchievements();
				achievementsLoaded = true;
			}
			
		}
	
		//default current selection
		currentSelection = 0;
	}

	/// <summary>
	/// By index: 0 opens difficulty, 1 shows the leaderboard pop-up, 2 opens achievements, 3
	/// toggles credits and patch notes, and 4 quits.
	/// </summary>
	void performBaseMenuActions () {
		if(currentSelection == 0){
			playClip(1);
			lastSelection = 0;
			
			// Loading before the switch means any extra difficulties are already appended when
			// switchMenu makes difficultyOptions the current array.
			if(!achievementsLoaded){
				loadAchievements();
				achievementsLoaded = true;
			}
			
			switchMenu(CurrentActiveMenu.DIFFICULTY);
		}else if(currentSelection == 1){
			lastSelection = 1;
			playClip(1);
			// (see OnGUI)
		}else if(currentSelection == 2){
			lastSelection = 2;
			switchMenu(CurrentActiveMenu.ACHIVEMENTS);
		}else if(currentSelection == 3){
			// Swaps which RectTransform the ScrollRect scrolls and which one is visible; the label
			// then names the view the next press will show.
			if(patchNotesDisplayed){
				scrollRect.content = creditsRect;
				creditsRect.gameObject.SetActive(true);
				patchNotesRect.gameObject.SetActive(false);
				baseMenuOptions[3].text = "PATCH NOTES";
			}else{
				scrollRect.content = patchNotesRect;
				creditsRect.gameObject.SetActive(false);
				patchNotesRect.gameObject.SetActive(true);
				baseMenuOptions[3].text = "CREDITS";
			}
			patchNotesDisplayed = !patchNotesDisplayed;
			lastSelection = 3; //so that *credits* link is displayed on OnGui()
			playClip(1);
		}else if(currentSelection == 4){
			Application.Quit();
		}
	}
	
	/// <summary>
	/// Indices 0 to 4 map to NORMAL through APOCALYPSE in order; 3 and 4 can only be selected after
	/// applyAchievementUnlocks has lengthened the list.
	/// </summary>
	void performDifficultyMenuActions () {
		if(currentSelection == 0){
			playClip(1);
			GlobalVars.difficultySetting = GlobalVars.DifficultySetting.NORMAL;
			startGame();
		}else if(currentSelection == 1){
			playClip(1);
			GlobalVars.difficultySetting = GlobalVars.DifficultySetting.HARD;
			startGame();
		}else if(currentSelection == 2){
			playClip(1);
			GlobalVars.difficultySetting = GlobalVars.DifficultySetting.VERY_HARD;
			startGame();
		}else if(currentSelection == 3){
			playClip(1);
			GlobalVars.difficultySetting = GlobalVars.DifficultySetting.EVIL;
			startGame();
		}else if(currentSelection == 4){
			playClip(1);
			GlobalVars.difficultySetting = GlobalVars.DifficultySetting.APOCALYPSE;
			startGame();
		}
	}
	
	/// <summary>
	/// The only actionable entry is 0, which plays the confirm clip and returns to the base menu.
	/// </summary>
	void performAchievementsMenuActions () {
		if(currentSelection == 0){
			playClip(1);
			lastSelection = 0;
			switchMenu(CurrentActiveMenu.BASE);
		}
	}
	
	void loadAchievements () {
		// Becomes true if any key had to be created, so PlayerPrefs is saved to disk only when
		// something was written.
		bool initialisedMissingAchievements = false;

		//create new player achievement if they dont have one already
		if(!PlayerPrefs.HasKey(GlobalVars.NORMAL_ACHIEVEMENTS_KEY_NAME)){
			PlayerPrefs.SetString(GlobalVars.NORMAL_ACHIEVEMENTS_KEY_NAME,GlobalVars.STARTING_ACHIEVEMENTS_VALUE);
			initialisedMissingAchievements = true;
		}
		if(!PlayerPrefs.HasKey(GlobalVars.HARD_ACHIEVEMENTS_KEY_NAME)){
			PlayerPrefs.SetString(GlobalVars.HARD_ACHIEVEMENTS_KEY_NAME,GlobalVars.STARTING_ACHIEVEMENTS_VALUE);
			initialisedMissingAchievements = true;
		}
		if(!PlayerPrefs.HasKey(GlobalVars.VERY_HARD_ACHIEVEMENTS_KEY_NAME)){
			PlayerPrefs.SetString(GlobalVars.VERY_HARD_ACHIEVEMENTS_KEY_NAME,GlobalVars.STARTING_ACHIEVEMENTS_VALUE);
			initialisedMissingAchievements = true;
		}
		if(!PlayerPrefs.HasKey(GlobalVars.EVIL_ACHIEVEMENTS_KEY_NAME)){
			PlayerPrefs.SetString(GlobalVars.EVIL_ACHIEVEMENTS_KEY_NAME,GlobalVars.STARTING_ACHIEVEMENTS_VALUE);
			initialisedMissingAchievements = true;
		}
		
		if(initialisedMissingAchievements){
			PlayerPrefs.Save();
		}
		
		//now we can grab thje acheivements
		string normalAchievementsAsBooleans = PlayerPrefs.GetString(GlobalVars.NORMAL_ACHIEVEMENTS_KEY_NAME);
		string hardAchievementsAsBooleans = PlayerPrefs.GetString(GlobalVars.HARD_ACHIEVEMENTS_KEY_NAME);
		string veryHardAchievementsAsBooleans = PlayerPrefs.GetString(GlobalVars.VERY_HARD_ACHIEVEMENTS_KEY_NAME);
		string evilAchievementsAsBooleans = PlayerPrefs.GetString(GlobalVars.EVIL_ACHIEVEMENTS_KEY_NAME);
		
		int achievementCount = 0;
		
		// Reads characters 0 to 9 of each string, so every stored string needs at least 10
		// characters. A '1' at index i activates the i-th medal for that difficulty and counts it;
		// any other character leaves the medal as it was.
		for(int i=0; i<10; ++i){
			char normAchChar = normalAchievementsAsBooleans[i];
			char hardAchChar = hardAchievementsAsBooleans[i];
			char veryHardAchChar = veryHardAchievementsAsBooleans[i];
			char evilAchChar = evilAchievementsAsBooleans[i];
			
			//only makes objects active if achievement is achieved
			if(normAchChar == '1'){
				normalAchievements[i].SetActive(true);
				achievementCount++;
			}
			if(hardAchChar == '1'){
				hardAchievements[i].SetActive(true);
				achievementCount++;
			}
			if(veryHardAchChar == '1'){
				veryHardAchievements[i].SetActive(true);
				achievementCount++;
			}
			if(evilAchChar == '1'){
				evilAchievements[i].SetActive(true);
				achievementCount++;
			}
		}
		
		// The shown maximum depends on the count: 12 gives "12 / 30" and 25 gives "25 / 40".
		if(achievementCount < 20){
			achievementTotalText.text = achievementCount+" / 30";
		}else{
			achievementTotalText.text = achievementCount+" / 40";
		}
		
		acheivementCount = achievementCount;
		
		applyAchievementUnlocks();
	}
	
	/// <summary>
	/// Below 20 sets the target text to 20, 20 to 39 appends extraDifficulty1 at index 3, and
	/// exactly 40 appends both extra entries at 3 and 4. Both copies expect difficultyOptions to
	/// hold the three base entries, which holds because the achievementsLoaded guard allows only
	/// one call.
	/// </summary>
	void applyAchievementUnlocks(){
		if(acheivementCount >= 0 && acheivementCount < 20){
			achievementTargetText.text = "20";
		}else if(acheivementCount >= 20 && acheivementCount < 40){
			achievementTargetText.text = "40";
			Text[] newDiffs = new Text[4];
			difficultyOptions.CopyTo(newDiffs,0);
			newDiffs[3] = extraDifficulty1;
			difficultyOptions = newDiffs;
			extraDifficulty1.gameObject.SetActive(true);
		}else if(acheivementCount == 40){
			Text[] newDiffs = new Text[5];
			difficultyOptions.CopyTo(newDiffs,0);
			newDiffs[3] = extraDifficulty1;
			newDiffs[4] = extraDifficulty2;
			difficultyOptions = newDiffs;
			extraDifficulty1.gameObject.SetActive(true);
			extraDifficulty2.gameObject.SetActive(true);
			achievementTargetText.text = "40";
		}
	}
}
