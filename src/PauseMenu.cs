using UnityEngine;

public class PauseMenu : MonoBehaviour {

	public GameObject pauseMenu;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Freezing timeScale stops physics and invoked updates, and muting the listener silences
		// every sound while paused.
		if(Input.GetKeyDown(KeyCode.Escape)){
			//when you press escape, the game is paused, and menu is displayed
			Time.timeScale = 0;
			pauseMenu.SetActive (true);
			AudioListener.volume = 0;
		}
		if(Input.GetMouseButton(0)){
			//when you click the screen, the game and the cursor both get locked
			if(Screen.lockCursor != true){
				Screen.lockCursor = true;
			}
			//when time scale is stopped (when pause menu is activated), you can click yourself back into play
			if(Time.timeScale == 0){
				Time.timeScale = 1;
				pauseMenu.SetActive (false);
				AudioListener.volume = 1;
			}
		}
	}
}
