// Stand-in for the online leaderboard service, which can't be had here: each score is appended to leaderboard.txt.
using System.IO;
using UnityEngine;

public class dreamloLeaderBoard : MonoBehaviour {
	public const string File = "leaderboard.txt";

	public static dreamloLeaderBoard GetSceneDreamloLeaderboard () {
		return FindObjectOfType<dreamloLeaderBoard>();
	}

	public void AddScore (string playerName, int totalScore, int totalSeconds) {
		System.IO.File.AppendAllText(File, playerName + "|" + totalScore + "|" + totalSeconds + "\n");
	}
}
