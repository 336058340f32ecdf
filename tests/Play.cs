// Plays the game as a player would: the host's scene builders and typed commands, from the main menu.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play {
	readonly Commands commands = new Commands();

	public Play (string savedPrefs = null) {
		File.Delete("leaderboard.txt");
		File.Delete("PlayerPrefs.txt");
		if (savedPrefs != null) File.WriteAllText("PlayerPrefs.txt", savedPrefs);
		commands.Start();
	}

	// Saved achievements with the given number of goals earned, counted across the difficulties.
	public static string Achievements (int earned) {
		string[] keys = { "Normal Achievements", "Hard Achievements", "Very Hard Achievements", "Evil Achievements" };
		string prefs = "";
		for (int i = 0; i < 4; i++) {
			int here = System.Math.Clamp(earned - 10 * i, 0, 10);
			prefs += keys[i] + "\t" + new string('1', here) + new string('0', 10 - here) + "\n";
		}
		return prefs;
	}

	public string Do (params string[] lines) {
		List<string> all = new List<string>();
		foreach (string line in lines) all.AddRange(commands.Run(line));
		return string.Join("\n", all);
	}

	// Plays from the main menu through the intro into the level at the difficulty menu's entry.
	public Play Level (int difficulty = 0) {
		Do("Return");
		for (int i = 0; i < difficulty; i++) Do("DownArrow");
		Do("Return", "Space", "Space", "Space", "Space", "Space", "Space", "wait 2");
		Assert.Equal("level01", Application.loadedLevelName);
		return this;
	}

	// Picks up the four green coins: 100 coins on Normal.
	public Play Rich () {
		for (int i = 0; i < 4; i++) Do("go Green Coin");
		Do("wait 2.1");
		return this;
	}

	// Ticks the green coins' and the notes' quests: a ranking of 2 takes the Fence down.
	public Play Ranked () {
		Rich();
		for (int i = 1; i <= 5; i++) Do("go Note " + i);
		return this;
	}

	// Walks into the store, moves the highlight to the entry, buys it and walks out again.
	public string Buy (int entry) {
		Do("go Store Entrance", "wait 0.02");
		while (Get<UnityEngine.UI.Text>("Store Slot " + (entry + 1) + " Name").color != Color.blue) Do("DownArrow");
		return Do("Return", "go Default Spawn");
	}

	// Opens the inventory, moves the selection box to the slot and uses its item.
	public string Use (int slot = 0) {
		Do("Tab");
		InventoryManager inventory = Get<InventoryManager>("Display Canvas");
		while (inventory.SelectionBox.transform.position != inventory.ItemSlots[slot].transform.position) Do("RightArrow");
		return Do("Return");
	}

	public static Item.ItemID Slot (int slot) { return Get<InventoryManager>("Display Canvas").ItemSlots[slot].GetComponent<Item>().item; }

	public static GameObject Find (string name) { return EngineHost.Find(name); }
	public static T Get<T> (string name) where T : Component { return Find(name).GetComponent<T>(); }
	public static string Text (string name) { return Get<UnityEngine.UI.Text>(name).text; }
	public static string Quest (int index) { return Get<QuestManager>("Quest Box").goalImages[index].texture.name; }
}
