/*
 * Applies the GlobalVars difficulty once at level start. It sets the skybox, light intensity and
 * fog, the starting lives, and the kill-quest target read by KillEnemy. It then activates and
 * initialises the apocalypse event on APOCALYPSE and locks the cursor.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStartup : MonoBehaviour {

	private livesManager livesManagerScript;

	public Material[] skyboxes;
	public Light light;
	public Text killCountReqText;
	
	public ApocalypseEvent apocalypseEvent;

	void Start(){
		// Found before setStartingLives, which depends on it.
		livesManagerScript = GameObject.Find("Lives Text").GetComponent<livesManager>();

		setSkybox();
		setLighting();

		setStartingLives();

		setKillCount();

		//Initialise apocalypse timer
		if (GlobalVars.difficultySetting == GlobalVars.DifficultySetting.APOCALYPSE) {

			apocalypseEvent.gameObject.SetActive(true);
			apocalypseEvent.InitEvent();
		}

		Screen.lockCursor = true;
	}

	/// <summary>
	/// skyboxes needs at least four materials, and APOCALYPSE reuses the one at index 3.
	/// </summary>
	void setSkybox() {
		switch(GlobalVars.difficultySetting) {
		case GlobalVars.DifficultySetting.NORMAL:
			RenderSettings.skybox = skyboxes[0];
			break;
		case GlobalVars.DifficultySetting.HARD:
			RenderSettings.skybox = skyboxes[1];
			break;
		case GlobalVars.DifficultySetting.VERY_HARD:
			RenderSettings.skybox = skyboxes[2];
			break;
		case GlobalVars.DifficultySetting.EVIL:
			RenderSettings.skybox = skyboxes[3];
			break;
		case GlobalVars.DifficultySetting.APOCALYPSE:
			RenderSettings.skybox = skyboxes[3];
			break;
		}
	}
	
	void setStartingLives() {
		// Harder settings start with fewer lives, from 5 on NORMAL down to 1 on APOCALYPSE.
		switch (GlobalVars.difficultySetting) {
		case GlobalVars.DifficultySetting.NORMAL:
			livesManagerScript.AddLives(5);
			break;
		case GlobalVars.DifficultySetting.HARD:
			livesManagerScript.AddLives(4);
			break;
		case GlobalVars.DifficultySetting.VERY_HARD:
			livesManagerScript.AddLives(3);
			break;
		case GlobalVars.DifficultySetting.EVIL:
			livesManagerScript.AddLives(2);
			break;
		case GlobalVars.DifficultySetting.APOCALYPSE:
			livesManagerScript.AddLives(1);
			break;
		}
	}

	void setLighting() {
		switch (GlobalVars.difficultySetting) {
		case GlobalVars.DifficultySetting.NORMAL:
			light.intensity = 0.5f;
			break;
		case GlobalVars.DifficultySetting.HARD:
			light.intensity = 0.4f;
			break;
		case GlobalVars.DifficultySetting.VERY_HARD:
			light.intensity = 0.2f;
			break;
		case GlobalVars.DifficultySetting.EVIL:
			light.intensity = 0.1f;
			// Only EVIL turns fog on. Other settings leave RenderSettings.fog as the scene set it.
			RenderSettings.fog = true;
			break;
		case GlobalVars.DifficultySetting.APOCALYPSE:
			light.intensity = 0.2f;
			break;
		}
	}

	/// <summary>
	/// APOCALYPSE has no case, so the static questKillCountReq keeps whatever it last held, and the
	/// text shows that number.
	/// </summary>
	void setKillCount() {
		switch (GlobalVars.difficultySetting) {
		case GlobalVars.DifficultySetting.NORMAL:
			KillEnemy.questKillCountReq = 10;
			break;
		case GlobalVars.DifficultySetting.HARD:
			KillEnemy.questKillCountReq = 25;
			break;
		case GlobalVars.DifficultySetting.VERY_HARD:
			KillEnemy.questKillCountReq = 50;
			break;
		case GlobalVars.DifficultySetting.EVIL:
			KillEnemy.questKillCountReq = 100;
			break;
		}
		killCountReqText.text = "Defeat " + KillEnemy.questKillCountReq.ToString() + " Enemies";
	}
}
