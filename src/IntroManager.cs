/*
 * Plays the story intro: each dialog line is typed out one character at a time while a matching
 * cut-scene object fades in, and Space or Return moves both forward. storyPosition indexes dialog
 * and cutSceneObjects together, so cutSceneObjects needs at least as many entries as dialog. After
 * the last line, the camera's field of view shrinks step by step until level01 loads. Scene 2 also
 * reveals the death dinos one after another, and apocalypse difficulty replaces the text, colour
 * and music pitch.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroManager : MonoBehaviour {
	
	public Text dialogTextBox;
	
	public Camera mainCamera;
	
	//Dialog Vars
	public string[] dialog;
	public float dialogTextWriteInterval;
	public float transitionInterval;
	/// <summary>
	/// Index of the current dialog line and cut scene; it goes past the last line once the intro
	/// ends.
	/// </summary>
	private int storyPosition;
	/// <summary>
	/// Index of the next character to type within the current line.
	/// </summary>
	private int textPosition;
	
	//CutScene Vars
	public GameObject[] cutSceneObjects;
	public GameObject cutScene1Dino;
	
	//Fade In CutScene vars
	public Color currentColor;
	/// <summary>
	/// Alpha 0 makes each cut scene start fully transparent before applyFadeInEffect raises it.
	/// </summary>
	public Color baseColor = new Color (0.5f, 0.5f, 0.5f, 0f);
	public float currentAlpha;
	public float targetAlpha = 1f;
	public float alphaLerpRate = 0.5f;
	public float alphaLerpInterval = 0.05f;
	
	//Dino death CutScene Vars
	public GameObject[] deathDinos;
	/// <summary>
	/// Seconds between the reveals of successive death dinos in cut scene 2.
	/// </summary>
	private float deathInterval = 1f;
	private int deathIndex;
	
	// Use this for initialization
	void Start () {
	
		Screen.showCursor = false;
		
		dialogTextBox.text = string.Empty;
		
		// The first character appears after one interval, not immediately.
		InvokeRepeating("writeDialog", dialogTextWriteInterval, dialogTextWriteInterval);
		
		beginNextCutScene();
		
		cutScene1Dino.animation.wrapMode = WrapMode.Loop;
		
		//If this is an apocalypse playthrough, the intro is changed.
		if (GlobalVars.difficultySetting == GlobalVars.DifficultySetting.APOCALYPSE) {
			
			this.GetComponent<AudioSource>().pitch = 0.7f;
			
			// Only the first six lines are replaced, so dialog must hold at least six entries in
			// this mode.
			dialog[0] = "You foolish reptiles had your chance...";
			dialog[1] = "The hoverboard is now Gorilla technology...";
			dialog[2] = "Your speices will soon be crushed by the apes...";
			dialog[3] = "The dinosaur prophet will cease to exist...";
			dialog[4] = "All reptiles shall soon be extinct...";
			dialog[5] = "Are you ready to die???";
			
			dialogTextBox.color = Color.red;
		}	
	}
	
	// Update is called once per frame
	void Update () {
		
		//advance to the next dialog if space or enter is pressed
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return)) {
			moveToNextDialog();
		}
		
		// Tilts the camera 0.01 degrees per frame until its pitch lies between 295 and 300, which
		// eulerAngles uses for an upward tilt of 60 to 65 degrees.
		if (!(mainCamera.transform.rotation.eulerAngles.x > 295 && mainCamera.transform.rotation.eulerAngles.x < 300))
		{
			mainCamera.transform.Rotate(-0.01f, 0f, 0f);
		}
		
		// Only the first cut scene's dino spins, turning 10 times fixedDeltaTime degrees each
		// frame, e.g. 0.2 degrees at 0.02.
		if (storyPosition == 0)
		{
			cutScene1Dino.transform.Rotate(new Vector3(0f, 10f * Time.fixedDeltaTime, 0f));
		}
	}
	
	private void writeDialog () {
		// Appends one character per call and cancels its own repeat after the last one, so a
		// 5-character line stops on the fifth call.
		dialogTextBox.text += dialog[storyPosition][textPosition];
		
		if (textPosition < dialog[storyPosition].Length - 1) { 
			textPosition++;
		} else {
			CancelInvoke("writeDialog");
		}
	}
	
	private void moveToNextDialog() {
		storyPosition++;
		
		// Reaching dialog.Length ends the intro: the zoom starts and typing and fading stop. Later
		// presses push storyPosition past the length and return at once, so the zoom is never
		// started twice.
		if (storyPosition == dialog.Length) { 
			InvokeRepeating("transitionToGame", transitionInterval, transitionInterval);
			
			//Cancel Invokes to stop dialog writing and the fade-in effect
			CancelInvoke("writeDialog");
			CancelInvoke ("applyFadeInEffect");
			
			//Clear the text
			dialogTextBox.text = string.Empty;
			
			return;
		} else if (storyPosition > dialog.Length) { 
			return;
		}
		
		//reset to initial text writing values
		textPosition = 0;
		dialogTextBox.text = string.Empty;
		// Typing restarts from the first character of the new line.
		CancelInvoke("writeDialog");
		InvokeRepeating("writeDialog", dialogTextWriteInterval, dialogTextWriteInterval);
		
		//begin next cut scene
		beginNextCutScene ();
	}
	
	private void transitionToGame () {
		// Narrows the view by 2 degrees per call, so starting from 60 it takes 29 calls to drop
		// below 3 and load level01.
		mainCamera.fieldOfView -= 2f;
		
		if (mainCamera.fieldOfView < 3f) {
			Application.LoadLevel("level01");
		}
	}
	
	//CUTSCENE METHODS
	
	private void beginNextCutScene() {
		//Disable all objects before staring cutscene
		foreach (GameObject g in cutSceneObjects) {
			// Hides every cut-scene object, then shows only the one matching storyPosition.
			g.SetActive(false);
		}
		
		cutSceneObjects[storyPosition].SetActive(true);
		
		//Trigger dino chain if that's the cutscene
		if (storyPosition == 2) {
			// Scene 2 first hides all death dinos so the chain reaction can show them one by one.
			foreach (GameObject g in deathDinos) {
				g.SetActive(false);
			}
			
			Invoke ("dinoDeathChainReaction", deathInterval);
		}
		
		// Resets alpha to the transparent base colour and starts the fade for this scene.
		currentColor = baseColor;
		CancelInvoke ("applyFadeInEffect");
		InvokeRepeating ("applyFadeInEffect", alphaLerpInterval, alphaLerpInterval);
	}
	
	//Gradually increases the emission effect on the objects in the cutscene to simulate a fade in effect
	private void applyFadeInEffect () {
		currentAlpha = currentColor.a;
				
		// Each call moves alpha alphaLerpRate of the way to targetAlpha, so at 0.5 it runs 0.5,
		// 0.75, 0.875 and keeps nearing 1.
		currentAlpha = Mathf.Lerp (currentAlpha, targetAlpha, alphaLerpRate);
		
		currentColor.a = currentAlpha;
		
		//Get an array of all child renderers, and change their individual materials
		Renderer[] renderers = cutSceneObjects[storyPosition].GetComponentsInChildren<Renderer>();
		
		// Every renderer under the current scene gets the new _TintColor, and reading r.material
		// gives each one its own material instance.
		foreach (Renderer r in renderers) {
			r.material.SetColor("_TintColor",currentColor);
		}
	}
	
	//Recursivly invokes the method until all dinos have fallen - used for one of the intro cutscenes
	private void dinoDeathChainReaction () {
		
		// Shows the current dino, then schedules the next one deathInterval later while scene 2 is
		// still on screen; the last index ends the chain. With 3 dinos and 1 second, they appear
		// at 1, 2 and 3 seconds.
		Debug.Log("deathindex = " + deathIndex);
		
		//Cause the current dino to explode off the cliff
		deathDinos[deathIndex].SetActive(true);
		
		//chain reaction checks
		if (deathIndex == deathDinos.Length - 1) {
			CancelInvoke("dinoDeathChainReaction");
		} else if (storyPosition == 2) {
			// Leaving scene 2 stops the chain, and any dinos not yet shown stay hidden.
			deathIndex = deathIndex + 1;
			Invoke ("dinoDeathChainReaction", deathInterval);
		}
	}
	
}
