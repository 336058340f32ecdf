/*
 * Plays the game-over screen for lifeTime seconds: the camera spins, the background eases toward a
 * new random colour every lerpingTime seconds, the text fades to black, and the soundtrack plays
 * until the scene switches back to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverController : MonoBehaviour {

	public GameObject background;
	public GameObject camera;
	public Text gameOverText;
	
	private SpriteRenderer backgroundSpriteRenderer;
	
	public Vector3 rotationSpeed;
	private Color nextRandomColour;
	public float colourLerpSpeed;
	public float lerpingTime;
	
	public float lifeTime;
	public float textLerpSpeed;
	
	private AudioSource soundTrack;
	
	// Use this for initialization
	void Start () {
		backgroundSpriteRenderer = background.GetComponent<SpriteRenderer>();
		
		// The first colour is picked at time 0, and a new target is chosen every lerpingTime
		// seconds.
		InvokeRepeating("pickRandomColour",0f,lerpingTime);
		Invoke("returnToMainMenu",lifeTime);
		
		soundTrack = this.gameObject.GetComponent<AudioSource>();
		soundTrack.SetScheduledEndTime(AudioSettings.dspTime + lifeTime);
		soundTrack.Play();
	}
	
	// Update is called once per frame
	void Update () {
		camera.transform.Rotate(rotationSpeed * Time.deltaTime);
		// Each frame closes a fraction of the gap to the target, e.g. a speed of 1 and a frame of
		// 0.02 seconds close 2% of the remaining difference, so the change slows as it nears the
		// target.
		backgroundSpriteRenderer.color = Color.Lerp(backgroundSpriteRenderer.color, nextRandomColour, colourLerpSpeed * Time.deltaTime);
		
		gameOverText.color = Color.Lerp(gameOverText.color, Color.black, textLerpSpeed * Time.deltaTime);
	}
	
	private void pickRandomColour()
	{
		nextRandomColour = new Color(0f, 0f, 0f, 0f);
		
		// Dividing a value from 0 to 100000 by 100000 gives a channel between 0 and 1.
		nextRandomColour.r = Random.Range(0f, 100000f) / 100000f;
		nextRandomColour.g = Random.Range(0f, 100000f) / 100000f;
		nextRandomColour.b = Random.Range(0f, 100000f) / 100000f;
		nextRandomColour.a = 1f;
	}
	
	private void returnToMainMenu()
	{
		Application.LoadLevel("mainmenu");
	}
}
