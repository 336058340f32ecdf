/*
 * Runs the boss fight. InitEvent moves the player to the start point and switches the music track.
 * BeginEvent, which BossTrigger calls when the player enters, activates the boss, health bar and a
 * countdown, and starts repeated lava-rock eruptions from the boss. Each damageBoss call plays a
 * sound and removes 5 health; at zero or below, winGame hides the timer and hands over to the
 * level-clear manager, ending the fight. Update loads the game-over scene once the started countdown hits zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ApocalypseEvent : MonoBehaviour {
    public Transform playerStartingPos;
    public GameObject player;
    public GameObject boss;
    public GameObject healthBarObject;
    public Slider bossHealth;
    public GameObject safeZone;
    public GameObject revengeBox;
    public CountdownTimer timer;
    public GameObject lavaRockPrefab;
    public GameObject wallGorilla;
    /// <summary>
    /// Seconds before the first eruption and between later ones, since InvokeRepeating takes it for
    /// both.
    /// </summary>
    public float eruptionRate;
    private PlayerStats playerStats;

    public LevelClearEventManager levelClearEventManager;

    public MusicManager musicManager;

    /// <summary>
    /// Guards Update, because ticksRemaining is 0 before any countdown runs, so without it game
    /// over would load at once.
    /// </summary>
    private bool started;

	// Use this for initialization
	void Start () {
        playerStats = player.GetComponent<PlayerStats>();
	}
	
	// Update is called once per frame
	void Update () {
        if (timer.ticksRemaining == 0 && started)
        {
            Application.LoadLevel("gameover");
        }
	}

    public void InitEvent()
    {
        player.transform.position = playerStartingPos.position;
        musicManager.playTrack(5, false);
    }

    public void BeginEvent()
    {
        started = true;
        safeZone.SetActive(false);
        boss.SetActive(true);
        healthBarObject.SetActive(true);
        timer.gameObject.SetActive(true);
        // Must be set before StartCountdown, which copies it into ticksRemaining; with
        // ticksPerSecond at 1 this is 100 seconds.
        timer.startingTicks = 100;
        timer.StartCountdown();
        playerStats.PutOnHelmet();
        revengeBox.SetActive(false);
        wallGorilla.SetActive(false);
        InvokeRepeating("erupt", eruptionRate, eruptionRate);
    }

    void erupt()
    {
        GameObject lavaRock = (GameObject)Instantiate(lavaRockPrefab, boss.transform.position, Quaternion.identity);
        // Uniform scale between 0.5 and 3 times the prefab's size.
        float scale = Random.Range(0.5f, 3);
        lavaRock.transform.localScale = new Vector3(scale, scale, scale);

        // Horizontal push per axis ranges from 96.04 × 5 = 480.2 to 96.04 × 20 = 1920.8, and the
        // integer Random.Range(0, 2) returns 0 or 1, so each axis is flipped on a coin toss.
        float forceX = 96.04f * Random.Range(5f, 20f);
        if (Random.Range(0, 2) == 1)
        {
            forceX *= -1;
        }
        float forceY = 800;
        float forceZ= 96.04f * Random.Range(5f, 20f);
        if (Random.Range(0, 2) == 1)
        {
            forceZ *= -1;
        }
        Vector3 force = new Vector3(forceX, forceY, forceZ);
        lavaRock.rigidbody.AddForce(force);
    }

    public void damageBoss()
    {
        GetComponents<AudioSource>()[0].Play();
        // A slider starting at 100 would reach 0 on the 20th hit.
        bossHealth.value -= 5;
        if (bossHealth.value <= 0)
        {
            winGame();
        }
    }

    public void winGame()
    {
        started = false;
        timer.gameObject.SetActive(false);
        levelClearEventManager.BeginEvent();
    }
}
