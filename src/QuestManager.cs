	/*
	 * Marks goal slots with tick or cross icons loaded from Resources and derives the static
	 * ranking by counting slots whose texture is named "tick", notifying the end game after every
	 * recount. Each slot's texture must be set, because the recount and the achievements string
	 * both read its name.
	 */
	using UnityEngine;
using UnityEngine.UI;

public class QuestManager : MonoBehaviour {
	public RawImage[] goalImages;
	public Text rankingText;
	public static long ticks;
	
	public EndGame endgame;
	
	public static int ranking = 0;
	
	// Use this for initialization
	void Start () {
		Debug.Log ("QM started");
	}
	
	public void changeImageToTick (int index) {
		goalImages[index].texture = Resources.Load("icons/tick") as Texture2D;
		refreshRankingText ();
	}
	
	public void changeImageToCross (int index) {
		goalImages[index].texture = Resources.Load("icons/cross") as Texture2D;
		refreshRankingText ();
	}
	
	public void refreshRankingText () {
		// Counted from scratch each time, so repeated ticks on one slot never count twice.
		ranking = 0;
		
		foreach(RawImage ri in goalImages){
			if(ri.texture.name == "tick"){
				ranking++;
			}
		}
		
		rankingText.text = ranking+" / 10";
		
		endgame.checkAccess ();
	}
	
	/// <summary>
	/// One character per goal slot in order, '1' for a tick and '0' otherwise, the same flag format
	/// loadAchievements reads.
	/// </summary>
	public string getAchievementsAsString () {
		string achievementsString = string.Empty;
		string addendum = string.Empty;
		foreach(RawImage ri in goalImages){
			if(ri.texture.name == "tick"){
				addendum = "1";
			}else{
				addendum = "0";
			}
			achievementsString += addendum;
		}
		return achievementsString;
	}
}
