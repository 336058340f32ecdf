/*
 * Plays coin pickups, bush harvesting, signs and notes, the quest board and the level-clear
 * sequence. Floating labels appear in the text Do returns as "label: text (colour)". Quest(i)
 * reads the texture name of the quest box's i-th goal image: "goal" while a quest is open, "tick"
 * once it is done and "cross" once it has failed.
 */
using UnityEngine;
using Xunit;

public class QuestTests {
	[Fact]
	public void Coins () {
		Play play = new Play().Level();
		Assert.Contains("label: +1 Coin (yellow)", play.Do("go Coin"));
		Assert.Equal("1", Play.Text("Coin Text"));
		Assert.True(Play.Get<AudioSource>("Coin Text").isPlaying);
		// Picking up a coin adds a Point component to the Player, and it is gone 1.6 seconds
		// later.
		Assert.NotNull(Play.Get<Point>("Player"));
		play.Do("wait 1.6");
		Assert.Null(Play.Get<Point>("Player"));
		Assert.Empty(EngineHost.Drawn);
		Assert.Contains("label: +25 Coins (yellow)", play.Do("go Green Coin"));
		Assert.Equal("26", Play.Text("Coin Text"));
		// A green coin is worth 25, so the count goes from 1 to 26, and its sound plays at pitch
		// 1.25.
		Assert.Equal(1.25f, Play.Get<AudioSource>("Coin Text").pitch);
		Assert.Contains("label: 1 of 4 (green)", play.Do("wait 1"));
		Assert.Contains("label: 4 of 4 (green)", play.Do("go Green Coin", "go Green Coin", "go Green Coin", "wait 1"));
		// The quest box lags by a second: after the fourth green coin quest 8 still reads goal,
		// and it turns to tick with the level-up label one second later.
		Assert.Equal("goal", Play.Quest(8));
		Assert.Contains("label: lvl up! (red)", play.Do("wait 1"));
		Assert.Equal("tick", Play.Quest(8));

		// The spider drops a Coin(Clone) that spins, stays fully shown for 14 seconds and then
		// starts to flicker.
		play.Do("go Spider 3", "attack", "wait 2");
		GameObject coin = GameObject.Find("Coin(Clone)");
		Quaternion spin = coin.transform.rotation;
		play.Do("wait 1");
		Assert.NotEqual(spin.eulerAngles, coin.transform.rotation.eulerAngles);
		play.Do("wait 13");
		Assert.True(coin.GetComponent<Renderer>().enabled);
		// flickerAt keeps the game time of the first step with the renderer off, and that ends the
		// loop within two seconds of polling.
		float flickerAt = 0;
		for (int i = 0; i < 100 && flickerAt == 0; i++) {
			play.Do("wait 0.02");
			if (!coin.GetComponent<Renderer>().enabled) flickerAt = Time.time;
		}
		Assert.True(flickerAt > 0);
		play.Do("wait 4.9");
		// Unity's overloaded == makes a destroyed object equal to null, so these two checks place
		// the coin's removal about 5 seconds after it starts to flicker.
		Assert.True(coin != null);
		play.Do("wait 0.2");
		Assert.True(coin == null);
	}

	[Fact]
	public void Bushes () {
		Play play = new Play().Level();
		string shown = play.Do("go Bush 2", "attack");
		// Attacking Bush 2 logs 1.8, shrinks the object named Bush to half scale and drops exactly
		// one coin.
		Assert.Contains("log: 1.8", shown);
		Assert.Contains("log: harvested", shown);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), Play.Find("Bush").transform.localScale);
		Assert.Single(EngineHost.All<CollectCoin>(), c => c.name == "Coin(Clone)");
		// A second attack on the harvested bush neither harvests it nor drops another coin.
		Assert.DoesNotContain("harvested", play.Do("attack"));
		Assert.Single(EngineHost.All<CollectCoin>(), c => c.name == "Coin(Clone)");
	}

	[Fact]
	public void DialogsAndNotes () {
		Play play = new Play().Level();
		play.Do("go Sign");
		Assert.True(Play.Find("Dialog Box").activeSelf);
		Assert.Equal("Welcome! Press Tab for your inventory.", Play.Text("Dialog Text"));
		play.Do("go Default Spawn");
		Assert.False(Play.Find("Dialog Box").activeSelf);

		Assert.Contains("label: +1 Note (white)", play.Do("go Note 1"));
		Assert.Equal("Seen 1 of 20 Notes", Play.Text("Notes Text"));
		Transform box = Play.Find("Info box").transform;
		float angle = box.eulerAngles.y;
		// Walking away and back to Note 1 shows that the info box has turned, but it does not
		// count the note twice.
		play.Do("wait 0.5", "go Default Spawn", "go Note 1");
		Assert.NotEqual(angle, box.eulerAngles.y);
		Assert.Equal("Seen 1 of 20 Notes", Play.Text("Notes Text"));
		play.Do("go Note 2", "go Note 3", "go Note 4");
		Assert.Equal("goal", Play.Quest(3));
		// On Normal, the fifth note ticks quest 3.
		play.Do("go Note 5");
		Assert.Equal("tick", Play.Quest(3));
		Assert.Contains("label: lvl up! (red)", play.Do("wait 1"));

		// With 40 flags earned, Level(4) picks the fifth difficulty, where the same quest needs
		// all 20 notes.
		play = new Play(Play.Achievements(40)).Level(4);
		Assert.Equal("Collect 20 Notes", Play.Text("Notes Quest Text"));
		for (int i = 1; i <= 20; i++) play.Do("go Note " + i);
		Assert.Equal("tick", Play.Quest(3));
	}

	[Fact]
	public void QuestBoard () {
		Play play = new Play().Level();
		Assert.Contains("text Ranking Text: 0 / 10", play.Do("go Quest Board"));
		Assert.True(Play.Find("Quest Box").activeSelf);
		play.Do("go Default Spawn");
		Assert.False(Play.Find("Quest Box").activeSelf);
		Assert.True(Play.Find("Fence").activeSelf);
		// Rich ticks only the green-coin quest, which is not enough to take the fence down, so the
		// end trigger is blocked.
		play.Rich();
		Assert.True(Play.Find("Fence").activeSelf);
		Assert.Contains("blocked: Fence", play.Do("go End Trigger"));
		Assert.False(Play.Find("Level Clear Event").activeSelf);
		// The fifth note brings the ranking to 2, and that removes the fence.
		play.Do("go Note 1", "go Note 2", "go Note 3", "go Note 4", "go Note 5");
		Assert.False(Play.Find("Fence").activeSelf);
		play.Do("go Quest Board");
		Assert.Equal("2 / 10", Play.Text("Ranking Text"));
		play.Do("go End Trigger");
		Assert.True(Play.Find("Level Clear Event").activeSelf);
	}

	[Fact]
	public void LevelClear () {
		// Ranked ticks the green-coin and note quests. The saved flags change from 1000000000 to
		// 1001000010: flag 1 stays set, and flags 4 and 9 are added.
		Play play = new Play("Normal Achievements\t1000000000\n").Level().Ranked();
		play.Do("go End Trigger");
		Assert.True(Play.Find("Level Clear Event").activeSelf);
		Assert.False(Play.Find("HUD").activeSelf);
		Assert.False(Play.Find("Player").activeSelf);
		Assert.Equal(Play.Find("Victory Camera"), Camera.main.gameObject);
		Assert.Equal("1001000010", PlayerPrefs.GetString("Normal Achievements"));
		Assert.Contains("Normal Achievements\t1001000010", System.IO.File.ReadAllText("PlayerPrefs.txt"));
		Assert.Equal("2", Play.Text("Result Value"));
		play.Do("wait 4.1");
		Assert.True(Play.Get<UnityEngine.UI.Text>("Result Value").enabled);
		// On Normal the difficulty bonus shows 0, so the final score equals the ranking of 2.
		Assert.Contains("text Result Value: 0", play.Do("wait 0.5"));
		Assert.Equal("Difficulty Bonus:", Play.Text("Result Label"));
		play.Do("wait 0.5");
		Assert.Equal("Final Score:", Play.Text("Result Label"));
		Assert.Equal("2", Play.Text("Result Value"));
		Assert.StartsWith("00:00:", Play.Text("Time Value"));
		// After 3.5 seconds the name field appears with Player1 as its default, and typed text
		// replaces it.
		Assert.Contains("field: Player1", play.Do("wait 3.5"));
		Assert.Contains("field: Rex42", play.Do("type Rex42", "wait 0.02"));
		Assert.Contains("log: Submitted score", play.Do("Return"));
		// Submitting writes one leaderboard line of name, score and a number, separated by bars.
		Assert.Matches("^Rex42\\|2\\|[0-9]+\n$", System.IO.File.ReadAllText("leaderboard.txt"));
		Assert.Contains("level: mainmenu", play.Do("wait 5.1"));
	}
}
