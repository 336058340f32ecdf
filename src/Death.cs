/*
 * Handles player death, respawn and game over, and bends the music pitch around them. Die first
 * spends a worn helmet, ignores hits during the helmet cooldown, and otherwise swaps the player
 * for the death character, takes a life and starts lowering the music pitch. While dead, Update
 * waits for the death animation to stop, then loads the game-over scene or calls ReSpawn. ReSpawn
 * moves the player to the last checkpoint, rewinds the track and raises the pitch back to normal.
 */
using UnityEngine;
using UnityEngine.UI;

public class Death : MonoBehaviour {
	
	public GameObject player;
	private PlayerStats playerStats;
	public GameObject deathCharacter;
	public CheckpointManager checkpointManager;
	public QuestManager questManager;
	private livesManager livesManagerScript;
	private bool isDead = false;
	
	private int deaths = 0;
	private int maxDeathsForHardcore;
	/// <summary>
	/// Cleared on the first death past the limit, so the quest is crossed off and the "lvl down!"
	/// marker shown only once.
	/// </summary>
	private bool eligibleForHardcore = true;
	
	public MusicManager musicManager;
	public float pitchDescendRate;
	public float pitchDescendInterval;
	public float pitchAscendRate;
	public float pitchAscendInterval;
	public float minPitchValue;
	/// <summary>
	/// Recorded in Die and read by ReSpawn to rewind the track.
	/// </summary>
	private float trackPositionPriorToDeath;
	
	public Text hardcoreText;
	
	// Use this for initialization
	void Start () {
		livesManagerScript = GameObject.Find("Lives Text").GetComponent<livesManager>();
		playerStats = player.GetComponent<PlayerStats>();
		
		// There is no default case, so any other setting leaves maxDeathsForHardcore at 0.
		switch (GlobalVars.difficultySetting) {
		case GlobalVars.DifficultySetting.NORMAL:
			maxDeathsForHardcore = 3;
			break;
		case GlobalVars.DifficultySetting.HARD:
			maxDeathsForHardcore = 2;
			break;
		case GlobalVars.DifficultySetting.VERY_HARD:
			maxDeathsForHardcore = 1;
			break;
		case GlobalVars.DifficultySetting.EVIL:
			maxDeathsForHardcore = 0;
			break;
		}
		hardcoreText.text = "Hardcore (" + maxDeathsForHardcore + " Deaths Max)";
	}
	
	// Update is called once per frame
	void Update () {
		if (!isDead) {
			// A fall below y -20 respawns at the checkpoint with no life lost and no death
			// animation. Because isDead is false here, the track is not rewound.
			if (player.transform.position.y < -20f) {
				ReSpawn();
			}
			
			/* Debug: Mac version static key*/
			if (Input.GetKeyDown(KeyCode.Minus)) {
				Die();
			}
		
		} else {
			if(!deathCharacter.animation.isPlaying) {
				// Die has already subtracted the life, so losing the last life gives 0 here and
				// ends the game.
				if (livesManagerScript.GetLives() <= 0) {
					GameOver ();
				} else {
					ReSpawn ();
				}
			}
		}
	}
	
	public void Die() {
		if (playerStats.helmetStatus == PlayerStats.HelmetStatus.ON) {
			playerStats.KnockOffHelmet ();
		} else if (playerStats.helmetStatus == PlayerStats.HelmetStatus.HIT_COOLDOWN) {
			// During the helmet hit cooldown the hit does nothing, so the blow that removed the
			// helmet cannot also kill.
			return;
		} else {
			isDead = true;
			player.SetActive(false);
			deathCharacter.SetActive(true);
			deathCharacter.transform.position = player.transform.position;
			deathCharacter.transform.rotation = player.transform.rotation;
			deathCharacter.animation.Play();
			livesManagerScript.AddLives(-1);
			
			deaths++;
			// On NORMAL the limit is 3, so the fourth death fails the quest.
			if (deaths > maxDeathsForHardcore && eligibleForHardcore) {
				// Kiss quest goodbye :(
				eligibleForHardcore = false;
				questManager.changeImageToCross(9);
				Point point = deathCharacter.AddComponent<Point>();
				point.value = "lvl down!";
				point.UseColour(Color.black);
			}
			
			if(musicManager.getCurrentPlayingTrack() != null) {
				InvokeRepeating("DropMusicPitch", pitchDescendInterval, pitchDescendInterval);
				// Called once at once so the pitch starts falling this frame; the repeating call
				// continues every pitchDescendInterval.
				DropMusicPitch();
				trackPositionPriorToDeath = musicManager.getCurrentPlayingTrack().time;
				
			}
		}
	}

	private void ReSpawn() {
		player.transform.position = checkpointManager.getLastCheckpointPosition();
		player.SetActive(true);
		deathCharacter.SetActive(false);

		CancelInvoke("DropMusicPitch");
		
		// We need to set the track back to where it was prior to respawning due to time loss
		if(isDead && musicManager.getCurrentPlayingTrack() != null) {
			// Rewinds to 1.5s before the death point, or to the start of the track.
			musicManager.getCurrentPlayingTrack().time = Mathf.Max(0f, trackPositionPriorToDeath - 1.5f);
		}
		// Must come after the rewind check, which relies on isDead still being true.
		isDead = false;
		
		// Runs after every respawn, falls included.
		InvokeRepeating("RaiseMusicPitch", pitchAscendInterval, pitchAscendInterval);
	}
	
	private void GameOver() {
		Application.LoadLevel("gameover");
	}
	
	private void DropMusicPitch() {
		AudioSource musicTrack = musicManager.getCurrentPlayingTrack();
		if (musicTrack == null) {
			CancelInvoke("DropMusicPitch");
			Debug.Log ("Canceled pitch drop effect");
			return;
		}
		
		musicTrack.pitch -= pitchDescendRate;
		// Stops at minPitchValue but keeps repeating until ReSpawn cancels it.
		if(musicTrack.pitch <= minPitchValue) {
			musicTrack.pitch = minPitchValue;
		}
	}
	
	private void RaiseMusicPitch() {
		AudioSource musicTrack = musicManager.getCurrentPlayingTrack();
		if (musicTrack == null) {
			CancelInvoke("RaiseMusicPitch");
			Debug.Log ("Canceled pitch raise effect");
			return;
		}
		// For the race clip the pitch is not raised; the raise stops and track 0 is played
		// instead.
		if (musicTrack.clip.name == "Race_Music") {
			CancelInvoke ("RaiseMusicPitch");
			Debug.Log ("Canceled Race raise effect");
			musicManager.playTrack(0, true);
			
			// Restart the track
		} else {
			musicTrack.pitch += pitchAscendRate;
			// With pitch 0.5 and pitchAscendRate 0.1, five ticks reach 1, where the pitch is
			// clamped and the repeat stops.
			if(musicTrack.pitch >= 1) {
				musicTrack.pitch = 1;
				CancelInvoke("RaiseMusicPitch");
			}
		}
	}
}
