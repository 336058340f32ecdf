/*
 * Plays through the inventory, the store, keys and chests, and dynamite with the Play helper,
 * which deletes the save files and walks from the main menu into the level. Each check reads a
 * scene object by name or searches the text that Do returns, where the host reports changed texts
 * and logs. Buy and Use press keys one at a time until the highlight or the selection box sits on
 * the wanted entry, so they depend on the layouts that the first two tests pin down.
 */
using UnityEngine;
using Xunit;

public class ItemTests {
	[Fact]
	public void Inventory () {
		Play play = new Play().Level();
		InventoryManager inventory = Play.Get<InventoryManager>("Display Canvas");
		Assert.Contains("text Slot 1 Text: Empty", play.Do("Tab"));
		Assert.True(Play.Find("Inventory").activeSelf);
		// The four moves trace a loop: Left lands on slot 7, Up on slot 3, Down back on 7 and
		// Right on 0. So Up and Down move four slots, and Left and Right wrap past the ends of the
		// eight slots.
		Vector3[] expected = { inventory.ItemSlots[7].transform.position, inventory.ItemSlots[3].transform.position,
			inventory.ItemSlots[7].transform.position, inventory.ItemSlots[0].transform.position };
		string[] keys = { "LeftArrow", "UpArrow", "DownArrow", "RightArrow" };
		for (int i = 0; i < keys.Length; i++) {
			play.Do(keys[i]);
			Assert.Equal(expected[i], inventory.SelectionBox.transform.position);
		}
		play.Do("Tab");
		Assert.False(Play.Find("Inventory").activeSelf);

		// Entry 4 is the Defective Radio, which costs 0, so it can be bought with no coins. It
		// goes into the first slot.
		play.Buy(4);
		Assert.Equal(Item.ItemID.Radio, Play.Slot(0));
		Assert.Contains("text Slot 1 Text: Radio", play.Do("Tab"));
		Assert.Contains("log: Used Radio item", play.Do("Return"));
		Assert.False(Play.Find("Inventory").activeSelf);
		Assert.Equal(Item.ItemID.Radio, Play.Slot(0));
		// The two Helmet purchases before Rich are made with no coins. The one after Rich puts a
		// Helmet into slot 1 beside the Radio, and using it empties that slot again.
		play.Buy(1);
		play.Buy(1);
		play.Rich().Buy(1);
		play.Use(1);
		Assert.Equal(Item.ItemID.Empty, Play.Slot(1));

		play.Do("go Store Entrance", "Tab");
		Assert.False(Play.Find("Inventory").activeSelf);
	}

	[Fact]
	public void Store () {
		Play play = new Play().Level();
		play.Do("Tab");
		play.Do("go Store Entrance");
		Assert.Equal(Play.Find("Store Camera"), Camera.main.gameObject);
		Assert.Equal(StoreMenu.WELCOME_TEXT, Play.Text("Store Dialog"));
		Assert.False(Play.Find("Inventory").activeSelf);
		string[] names = { "Dynamite", "Helmet", "Key", "Mini Hoverboard", "Defective Radio" };
		string[] costs = { "10", "15", "5", "25", "0" };
		for (int i = 0; i < names.Length; i++) {
			Assert.Equal(names[i], Play.Text("Store Slot " + (i + 1) + " Name"));
			Assert.Equal(costs[i], Play.Text("Store Slot " + (i + 1) + " Cost"));
		}
		Assert.False(Play.Find("Store Slot 6").activeSelf);
		Assert.Equal(Color.blue, Play.Get<UnityEngine.UI.Text>("Store Slot 1 Name").color);

		play.Do("Return");
		Assert.Equal(StoreMenu.TOO_POOR_TEXT, Play.Text("Store Dialog"));
		// UpArrow from the first entry wraps round to the last one.
		play.Do("UpArrow");
		Assert.Equal(Color.blue, Play.Get<UnityEngine.UI.Text>("Store Slot 5 Name").color);
		Assert.Equal(Color.white, Play.Get<UnityEngine.UI.Text>("Store Slot 1 Name").color);
		// Eight free Radios fill all eight slots, so the ninth purchase reports a full inventory
		// instead of thanks.
		for (int i = 0; i < 8; i++) {
			play.Do("Return");
			Assert.Equal(StoreMenu.THANKS_TEXT, Play.Text("Store Dialog"));
		}
		Assert.Equal(Item.ItemID.Radio, Play.Slot(7));
		play.Do("Return");
		Assert.Equal(StoreMenu.INVENTORY_FULL_TEXT, Play.Text("Store Dialog"));

		play.Do("go Default Spawn");
		Assert.False(Play.Find("Store Menu").activeSelf);
		Assert.Equal(Play.Find("Main Camera"), Camera.main.gameObject);

		// An empty slot before the others is skipped by the highlight and the purchase.
		Play.Get<Item>("Store Slot 1").item = Item.ItemID.Empty;
		play.Do("go Store Entrance", "wait 0.02");
		Assert.False(Play.Find("Store Slot 1").activeSelf);
		Assert.Equal(Color.blue, Play.Get<UnityEngine.UI.Text>("Store Slot 2 Name").color);
		// UpArrow from entry 2 reaches entry 5, so the wrap skips the hidden first entry as well.
		play.Do("UpArrow", "Return");
		Assert.Equal(Color.blue, Play.Get<UnityEngine.UI.Text>("Store Slot 5 Name").color);
		Assert.Equal(StoreMenu.INVENTORY_FULL_TEXT, Play.Text("Store Dialog"));
	}

	[Fact]
	public void KeyAndChests () {
		// Rich gives 100 coins. Two Keys at 5 each leave 90, and six free Radios fill the rest, so
		// the Keys sit in slots 0 and 1 and Radios in slots 2 to 7.
		Play play = new Play().Level().Rich();
		play.Buy(2);
		play.Buy(2);
		for (int i = 0; i < 6; i++) play.Buy(4);
		Assert.Equal("90", Play.Text("Coin Text"));
		// With every slot full, Chest 2 cannot hand over its item, and the key in slot 0 stays.
		play.Do("go Chest 2");
		Assert.Contains("text Dialog Text: Not enough room for more items", play.Use(0));
		// Chest 1 pays coins rather than an item: 90 + 20 = 110, and the key in slot 0 is used up.
		play.Do("go Chest 1");
		Assert.Contains("text Dialog Text: Found 20 Coins!", play.Use(0));
		Assert.Equal("110", Play.Text("Coin Text"));
		Assert.Equal(Item.ItemID.Empty, Play.Slot(0));
		Assert.True(Play.Get<TreasureBox>("Chest 1").opened);
		Assert.Contains("text Dialog Text: This chest has already been looted!", play.Use(1));
		play.Do("go Chest 2");
		// The Magnet goes into slot 0, the first empty slot, and the key from slot 1 is used up.
		Assert.Contains("text Dialog Text: Found Magnet", play.Use(1));
		Assert.Equal(Item.ItemID.Magnet, Play.Slot(0));
		Assert.Equal(Item.ItemID.Empty, Play.Slot(1));
		play.Buy(2);
		Assert.Contains("text Dialog Text: There's no home for the key here...", play.Use(1));
	}

	[Fact]
	public void Dynamite () {
		Play play = new Play().Level().Rich();
		play.Buy(0);
		Assert.Contains("text Dialog Text: Nothing to use detonator on here", play.Use(0));
		play.Do("go Rock Wall Detonator");
		// The countdown starts at 5 and drops one a second: it shows 3 after 2 seconds, and the
		// blast comes after 5.1 seconds in all.
		play.Use(0);
		Assert.Equal(Item.ItemID.Empty, Play.Slot(0));
		Assert.Equal("5", Play.Text("Detonation Timer"));
		play.Do("wait 2");
		Assert.Equal("3", Play.Text("Detonation Timer"));
		string shown = play.Do("wait 3.1");
		Assert.Contains("log: boom", shown);
		Assert.Contains("log: Explosion at (80.0, 1.0, -40.0)", shown);
		Assert.False(Play.Find("Rock Wall").GetComponent<Renderer>().enabled);
		Assert.False(Play.Find("Rock Wall").GetComponent<Collider>().enabled);
		Assert.False(Play.Find("Detonation Timer").activeSelf);
		// With the wall gone, a second Dynamite at the same detonator gets the same message as
		// anywhere else and stays in its slot.
		play.Buy(0);
		play.Do("go Rock Wall Detonator");
		play.Use(0);
		Assert.Equal("Nothing to use detonator on here", Play.Text("Dialog Text"));
		Assert.Equal(Item.ItemID.Dynamite, Play.Slot(0));
	}
}
