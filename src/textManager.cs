using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dialog box: speak shows it with the given text, hideSpeech hides it.
/// </summary>
public class textManager : MonoBehaviour {

	public void speak (string speech) {
		gameObject.SetActive(true);
		GetComponentInChildren<Text>().text = speech;
	}

	public void hideSpeech () {
		gameObject.SetActive(false);
	}
}
