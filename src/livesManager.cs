using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the player's lives and shows them in this object's Text. The count starts at 0 and
/// is only changed by AddLives, so it does not depend on which Start runs first.
/// </summary>
public class livesManager : MonoBehaviour {

	private int lives;

	public void AddLives (int amount) {
		lives += amount;
		GetComponent<Text>().text = lives.ToString();
	}

	public int GetLives () {
		return lives;
	}
}
