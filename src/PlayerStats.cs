/*
 * Tracks the helmet state. Start records the helmet's local transform, and KnockOffHelmet detaches
 * the helmet, throws it with physics, and blinks the player renderer every flashRate seconds.
 * After hitCooldownTime, endCooldown stops the blinking, leaves the player visible, sets the state
 * to OFF and re-parents the hidden helmet at its recorded pose, ready for PutOnHelmet.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour {

	public HelmetStatus helmetStatus;
	public float hitCooldownTime;
	public float flashRate;

	public GameObject physicalHelmet;
	public GameObject helmetParent;
	private Vector3 helmetStartingPosition;
	private Vector3 helmetStartingRotation;
	private Vector3 helmetStartingScale;
	
	public SkinnedMeshRenderer playerRenderer;

	private AudioSource[] playerSounds;
	
	public enum HelmetStatus {
		OFF,
		ON,
		HIT_COOLDOWN
	}
	
	// Use this for initialization
	public void Start () {
		// Taken before any knock-off, so endCooldown can restore the helmet after physics has
		// moved it.
		helmetStartingPosition = physicalHelmet.transform.localPosition;
		helmetStartingRotation = physicalHelmet.transform.localEulerAngles;
		helmetStartingScale = physicalHelmet.transform.localScale;
		
		playerSounds = this.gameObject.GetComponents<AudioSource>();
	}
	
	public void PutOnHelmet () {
		physicalHelmet.SetActive(true);
		helmetStatus = HelmetStatus.ON;
		playerSounds[2].Play();
	}
	
	public void KnockOffHelmet () {
		playerSounds[3].Play ();
		helmetStatus = HelmetStatus.HIT_COOLDOWN;
		// Unparented so the helmet falls freely instead of following the player.
		physicalHelmet.transform.parent = null;
		physicalHelmet.rigidbody.isKinematic = false;
		physicalHelmet.rigidbody.AddForce(0,300,0);
		// Starts at once, so the player vanishes on the first toggle and then flips visibility
		// every flashRate seconds.
		InvokeRepeating("cooldownPeriod",0,flashRate);
		Invoke("endCooldown",hitCooldownTime);
	}
	
	void cooldownPeriod () {
		playerRenderer.enabled = !playerRenderer.enabled;
	}
	
	void endCooldown () {
		CancelInvoke("cooldownPeriod");
		// Forced on because the toggling may have stopped while the renderer was hidden.
		playerRenderer.enabled = true;
		helmetStatus = HelmetStatus.OFF;
		
		physicalHelmet.SetActive(false);
		
		physicalHelmet.rigidbody.isKinematic = true;
		physicalHelmet.transform.parent = helmetParent.transform;
		physicalHelmet.transform.localPosition = helmetStartingPosition;
		physicalHelmet.transform.localEulerAngles = helmetStartingRotation;
		physicalHelmet.transform.localScale = helmetStartingScale;
	}
}
