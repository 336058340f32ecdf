/*
 * Shows an eight-slot inventory grid that Tab opens and closes, except while the store menu is
 * open. While the grid is open, the arrow keys move a selection box that wraps around two rows of
 * four slots, and Return uses the selected Item. A successful Use empties that slot, and the grid
 * closes whether or not the item was used. getNextFreeSlot lets other code find where to put a new
 * item.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryManager : MonoBehaviour {
	
	public GameObject InventoryDisplayContainer;
	public GameObject SelectionBox;
	public GameObject StoreMenu;
	
	public GameObject[] ItemSlots = new GameObject[TOTAL_ITEM_SLOTS];
	
	private const int TOTAL_ITEM_SLOTS = 8;
	private int selectionIndex;
	
	private AudioSource cursorSound;

	// Use this for initialization
	void Start () {
		// selectionIndex starts at 0, so the box begins on the first slot.
		SelectionBox.transform.position = ItemSlots[selectionIndex].transform.position;
		cursorSound = this.gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		//Determines whether or not inventory should show: 
		//if store menu is open, inventory will not open
		if (!InventoryDisplayContainer.activeSelf) {
			if (!StoreMenu.activeSelf) {
				if (Input.GetKeyDown(KeyCode.Tab)) {
					InventoryDisplayContainer.SetActive(true);
					refreshItemDisplay();
				}
			}
		} else { //If already open, should close OR use selected item
			if (Input.GetKeyDown(KeyCode.Tab)) {
				InventoryDisplayContainer.SetActive(false);
				// Returning here skips the cursor code on the frame Tab closes the grid. The
				// Return branch does not return, so the cursor still moves and the box is placed
				// on that frame.
				return;
			} else if (Input.GetKeyDown(KeyCode.Return)) {
				
				//Use the selected item
				if (ItemSlots[selectionIndex].GetComponent<Item>().Use()) {
					
					//Clear the selected slot
					ItemSlots[selectionIndex].GetComponent<Item>().item = Item.ItemID.Empty;
					
					//Refresh item display with removed item
					refreshItemDisplay();
				}
				
				//Close the inventory after making item usage selection
				InventoryDisplayContainer.SetActive(false);
			}
			
			//CURSOR MOVEMENT CODE
			if (Input.GetKeyDown(KeyCode.LeftArrow)) {
				selectionIndex--;
				cursorSound.Play();
			}
			
			if (Input.GetKeyDown(KeyCode.RightArrow)) {
				selectionIndex++;
				cursorSound.Play();
			}
			
			//Bottom Row to Top Row
			if (Input.GetKeyDown(KeyCode.UpArrow)) {
				// Up and down jump one row of four. The modulo below wraps every move into 0 to 7,
				// e.g. Left from 0 gives -1 and then 7, and Up from 1 gives -3 and then 5.
				selectionIndex -= 4;
				cursorSound.Play();
			}
			
			//Top Row to Bottom Row
			if (Input.GetKeyDown(KeyCode.DownArrow)) {
				selectionIndex += 4;
				cursorSound.Play();
			}
			
			//allow for continuous cursor cycling
			selectionIndex = (selectionIndex + TOTAL_ITEM_SLOTS) % TOTAL_ITEM_SLOTS;
			
			//Move Selection Box to new Index
			SelectionBox.transform.position = ItemSlots[selectionIndex].transform.position;
		}		
	}
	
	private void refreshItemDisplay() {
		//Update Item Display
		foreach (GameObject slot in ItemSlots) {
			Item itemInSlot = slot.GetComponent<Item>();
			
			RawImage image = slot.GetComponent<RawImage>();
			Text text = slot.GetComponentInChildren<Text>();
			
			// Textures are looked up by the enum name under Resources/items, and a missing asset
			// leaves the image with no texture.
			image.texture = Resources.Load("items/" + itemInSlot.item.ToString()) as Texture2D;
			text.text = itemInSlot.item.ToString();
		}
	}
	
	//Inventory Access methods
	public int getNextFreeSlot() {
		// Scans slots in order 0 to 7 and returns the first Empty one, or -1 when all eight are
		// full.
		for (int i = 0; i < TOTAL_ITEM_SLOTS; i++) {
			Item.ItemID itemInSlot = ItemSlots[i].GetComponent<Item>().item;
			if (itemInSlot == Item.ItemID.Empty) {
				return i;
			}
		}
		return -1;
	}
}
