/*
 * Holds shared game constants: the achievement key names for four difficulties, a ten-character
 * starting achievement value, and the static difficulty setting that other scripts, such as the
 * intro, read.
 */
using UnityEngine;

public class GlobalVars : MonoBehaviour {
	
	public const string NORMAL_ACHIEVEMENTS_KEY_NAME = "Normal Achievements";
	public const string HARD_ACHIEVEMENTS_KEY_NAME = "Hard Achievements";
	public const string VERY_HARD_ACHIEVEMENTS_KEY_NAME = "Very Hard Achievements";
	public const string EVIL_ACHIEVEMENTS_KEY_NAME = "Evil Achievements";
	public const string STARTING_ACHIEVEMENTS_VALUE = "0000000000";
	
	public static DifficultySetting difficultySetting;
	
	public enum DifficultySetting {NORMAL = 0, HARD = 1, VERY_HARD = 2, EVIL = 3, APOCALYPSE = 4};
}
