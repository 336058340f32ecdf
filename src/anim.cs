/*
 * Restarts howlAnim on every frame it is not playing, so it loops endlessly.
 */
using UnityEngine;

public class anim : MonoBehaviour {

	public Animation howlAnim;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!howlAnim.isPlaying) {
			howlAnim.Play();
		}
	}
}
