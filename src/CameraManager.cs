/*
 * Switches between five cameras by activating one and tagging it MainCamera while untagging and
 * deactivating others, so Camera.main follows the active view. On VERY_HARD a rain object is
 * re-parented under Camera.main after each switch, keeping its original local offset. Only
 * switchToMainCamera turns off every other camera; the rest turn off just the main camera, so they
 * assume a switch from the main view.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	public GameObject mainCamera;
	public GameObject shopCamera;
	public GameObject explosionCamera;
	public GameObject ridingCamera;
	public GameObject victoryCamera;

	public GameObject rain;
	private Vector3 localRainPos;
	// Use this for initialization
	void Start () {
		if(GlobalVars.difficultySetting == GlobalVars.DifficultySetting.VERY_HARD) { 
			rain.SetActive(true);
			// The offset is captured before the first re-parent, so every camera gets the rain at
			// the same relative position.
			localRainPos = rain.transform.localPosition;
			moveRainToActiveCamera();
		}
	}	

	void moveRainToActiveCamera() {
		if (GlobalVars.difficultySetting == GlobalVars.DifficultySetting.VERY_HARD && 
		    !rain.transform.IsChildOf(Camera.main.transform)) {
			rain.transform.parent = Camera.main.transform;
			rain.transform.localPosition = localRainPos;
		}
	}
	
	public void switchToMainCamera() {
		mainCamera.SetActive(true);
		mainCamera.tag = "MainCamera";
		shopCamera.SetActive(false);
		shopCamera.tag = "Untagged";
		explosionCamera.SetActive(false);
		explosionCamera.tag = "Untagged";
		ridingCamera.SetActive(false);
		ridingCamera.tag = "Untagged";
		victoryCamera.SetActive(false);
		victoryCamera.tag = "Untagged";
		// Camera.main now resolves to the camera just tagged, so the rain follows it.
		moveRainToActiveCamera();	
	}

	public void switchToStoreCamera() {
		mainCamera.SetActive(false);
		mainCamera.tag = "Untagged";
		shopCamera.SetActive(true);
		shopCamera.tag = "MainCamera";
		moveRainToActiveCamera();
	}

	public void switchToExplosionCamera() {
		mainCamera.SetActive(false);
		mainCamera.tag = "Untagged";
		explosionCamera.SetActive(true);
		explosionCamera.tag = "MainCamera";
		moveRainToActiveCamera();
	}
	
	public void switchToRidingCamera() {
		mainCamera.SetActive(false);
		mainCamera.tag = "Untagged";
		ridingCamera.SetActive(true);
		ridingCamera.tag = "MainCamera";
		moveRainToActiveCamera();
	}

	public void switchToVictoryCamera() {
		mainCamera.SetActive(false);
		mainCamera.tag = "Untagged";
		victoryCamera.SetActive(true);
		victoryCamera.tag = "MainCamera";
		moveRainToActiveCamera();
	}
}
