/*
 * Runs the shop list once StoreTrigger has shown it and called refreshStoreDisplay. The arrow keys
 * move a blue highlight over the shown slots, and Return tries to buy the highlighted item.
 * refreshStoreDisplay hides slots whose Item is 0, fills the rest with a texture from Resources
 * plus the item's name and cost, and records how many it showed. A purchase needs enough coins and
 * a free inventory slot; it writes the item id into that slot and subtracts the cost.
 */
using UnityEngine;
using UnityEngine.UI;


public class StoreMenu : MonoBehaviour {

    public const string WELCOME_TEXT        = "Welcome to the skeletal store...";

    public const string TOO_POOR_TEXT       = "You cannot afford that item.";

    public const string INVENTORY_FULL_TEXT = "You cannot carry any more items.";
	
	public const string THANKS_TEXT 		= "Solid choice. Anything else?";
	
	public GameObject[] slots; // All slot objects

    public GameObject storeEntranceTrigger;

    public GameObject coinsGameObject;

    public GameObject inventoryGameObject;

    public GameObject storeDialog;



	private AudioSource[] storeSounds; //move 0 | purchase 1 | bday cake 2
	private int selection;
	private int storeListCount;
	private GameObject[] shownSlots;
	
	void Start () {
        storeSounds = gameObject.GetComponents<AudioSource>();
	}
	
	void Update () {
        if (!this.gameObject.activeSelf) {
            return;
        }

		if (Input.GetKeyDown (KeyCode.UpArrow)) {
			selection--;
			storeSounds[0].Play();
		}

		if (Input.GetKeyDown (KeyCode.DownArrow)) {
			selection++;
			storeSounds[0].Play();
		}

		// Wraps the selection in both directions; with 3 items, -1 becomes (-1 + 3) % 3 = 2 and 3
		// becomes 0.
		selection = (selection + storeListCount) % storeListCount;
		
		markFieldAsSelected (selection);

		if(Input.GetKeyDown(KeyCode.Return)){
			AttemptToPurchase();
		}
		
	}
	
	public void refreshStoreDisplay(){
		
		int dynStoreCount=0;
		shownSlots = new GameObject[slots.Length];
		
		foreach(GameObject itemBox in slots) { //Coded assmuing a single xt child pair	
			Item item = itemBox.GetComponent<Item>();
			// An item value of 0 marks an empty slot, which is hidden and not counted in
			// storeListCount.
			if(item.item==Item.ItemID.Empty){
				itemBox.SetActive(false);
			}else{
				RawImage image= itemBox.GetComponent<RawImage>();
				Text[] text = itemBox.GetComponentsInChildren<Text>();
				Text nameText = text[0];
				Text costText = text[1];
				
				// The texture path is the item's name under items/; for example, Magnet loads
				// items/Magnet from Resources.
				image.texture = Resources.Load("items/"+item.item.ToString()) as Texture2D;
				
				nameText.text=item.name;
				costText.text=""+item.cost;
				
				shownSlots[dynStoreCount] = itemBox;
				dynStoreCount++;
			}
		}
		storeListCount = dynStoreCount;
			
	}
	
	private void markFieldAsSelected(int index){
		for (int i=0; i<storeListCount; i++)
		{
			Text text = shownSlots[i].GetComponentsInChildren<Text>()[0];
			if (i == index)
				text.color = Color.blue;
			else
				text.color = Color.white;
		}
	}
	
	private void AttemptToPurchase(){
		CoinsManager coins = coinsGameObject.GetComponent<CoinsManager>();
		Item item = shownSlots[selection].GetComponent<Item>();
		InventoryManager inventory = inventoryGameObject.GetComponent<InventoryManager>(); 
		
		Text dialogText = storeDialog.GetComponent<Text>();
		
		int invOpenSlot = inventory.getNextFreeSlot();
		
		// Coins are checked before inventory space, so a player who is both too poor and carrying
		// a full inventory sees the too-poor message.
		if(coins.GetCoins() < item.cost){ // Too poor to buy
			dialogText.text=TOO_POOR_TEXT;
			storeSounds[2].Play();			
		}else if(invOpenSlot == -1){ //Inventory Full
			dialogText.text=INVENTORY_FULL_TEXT;
			storeSounds[2].Play();
		}else{
			dialogText.text=THANKS_TEXT;
			
			inventory.ItemSlots[invOpenSlot].GetComponent<Item>().item = item.item;
			coins.AddCoins(item.cost*-1);
			
			storeSounds[1].Play();
		}
	}
	
}
