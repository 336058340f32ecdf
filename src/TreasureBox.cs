/*
 * Holds a chest's coins and its Item from the parent. OpenChest fires the parent Animator's "open"
 * trigger, marks the chest opened and plays the TreasureBoxes sound.
 */
using UnityEngine;

public class TreasureBox : MonoBehaviour {
	public int coins;
	public Item item;
	public bool opened=false;
	
	Animator animator;
	
	void Start () {
		item = GetComponentInParent<Item>();
		animator = GetComponentInParent<Animator>();
	}
	
	public void OpenChest()
	{
		animator.SetTrigger("open");
		opened=true;
		
		GameObject.Find("TreasureBoxes").GetComponent<AudioSource>().Play();
	}
}
