/*
 * Returns the first box, in array order, within 5 units of the Player object, or null when none is
 * that close.
 */
using UnityEngine;

public class TreasureBoxManager : MonoBehaviour {
		
	public GameObject[] TreasureBoxes;
	GameObject player;
		
	void Start () {
		player = GameObject.Find("Player");
	}
	
	public TreasureBox getCloseBox()
	{
		foreach(GameObject box in TreasureBoxes){
			float distance = Vector3.Distance(player.transform.position, box.transform.position);
			if(distance < 5){
				return box.GetComponent<TreasureBox>();
			}
		}
		return null;
	}
}
