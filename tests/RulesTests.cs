/*
 * Checks each difficulty's settings, which store message wins when several apply, the achievement
 * counts that unlock difficulties, a lost race, combo payouts, name entry and animal paths. Each
 * test builds its starting state through Play's constructor and its helpers, then reads scene
 * objects by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests {
	[Fact]
	public void EvilDifficultyTable () {
		// Twenty earned flags unlock EVIL, the fourth entry in the difficulty list.
		Play play = new Play(Play.Achievements(20)).Level(3);
		Assert.Equal(GlobalVars.DifficultySetting.EVIL, GlobalVars.difficultySetting);
		Assert.True(RenderSettings.fog);
		Assert.Equal(0.1f, Play.Get<Light>("Sun").intensity);
		Assert.Equal("2", Play.Text("Lives Text"));
		Assert.Equal("Defeat 100 Enemies", Play.Text("Kill Quest Text"));
		Assert.Equal("Collect 20 Notes", Play.Text("Notes Quest Text"));
		Assert.True(Play.Find("Evil Green Coins").activeSelf);
		Assert.Equal(25, Play.Get<WolfSpawnManager>("Enemy Spawn Manager").maxWolves);
		Assert.Equal(30, Play.Get<WhaleEvent>("WhaleEvent").timerLength);
		play.Do("go Store Entrance");
		Assert.Equal("25", Play.Text("Store Slot 1 Cost"));
		Assert.Equal("Hardcore (0 Deaths Max)", Play.Text("Hardcore Text"));
		// On this difficulty one death already fails quest 9. On Normal it fails only after the
		// fourth death.
		play.Do("go Default Spawn", "Minus");
		Assert.Equal("cross", Play.Quest(9));
	}

	[Fact]
	public void TooPoorIsSaidBeforeFull () {
		Play play = new Play().Level();
		for (int i = 0; i < 8; i++) play.Buy(4);
		// A full inventory and no coins together give TOO_POOR, so cost is checked before room,
		// and nothing is spent.
		play.Buy(0);
		Assert.Equal(StoreMenu.TOO_POOR_TEXT, Play.Text("Store Dialog"));
		Assert.Equal("0", Play.Text("Coin Text"));
	}

	[Fact]
	public void AchievementUnlocks () {
		// With 19 flags EVIL stays hidden, and the total is out of 30.
		new Play(Play.Achievements(19)).Do("Return");
		Assert.False(Play.Find("EVIL").activeSelf);
		Assert.Equal("19 / 30", Play.Text("Achievement Total"));

		Play play = new Play(Play.Achievements(20));
		play.Do("Return");
		Assert.True(Play.Find("EVIL").activeSelf);
		Assert.False(Play.Find("APOCALYPSE").activeSelf);
		Assert.Equal("20 / 40", Play.Text("Achievement Total"));
		Assert.Equal("40", Play.Text("Achievement Target"));
		// UpArrow from the first entry wraps to the last visible one: EVIL with 20 flags,
		// APOCALYPSE with 40.
		play.Do("UpArrow", "Return");
		Assert.Equal(GlobalVars.DifficultySetting.EVIL, GlobalVars.difficultySetting);

		play = new Play(Play.Achievements(40));
		play.Do("Return");
		Assert.True(Play.Find("APOCALYPSE").activeSelf);
		play.Do("UpArrow", "Return");
		Assert.Equal(GlobalVars.DifficultySetting.APOCALYPSE, GlobalVars.difficultySetting);
	}

	[Fact]
	public void LostRaceCostsALife () {
		Play play = new Play().Level().Rich();
		// Entry 3 is the Mini Hoverboard, which costs 25 of the 100 coins from Rich.
		play.Buy(3);
		play.Do("go StartPosition");
		play.Use(0);
		// After a 3.1-second wait, holding W for three seconds still leaves the player second.
		play.Do("wait 3.1", "hold W 3");
		Assert.Equal("2nd", Play.Text("Race Status"));
		Assert.Equal(Color.red, Play.Get<UnityEngine.UI.Text>("Race Status").color);
		Assert.Contains("log: Lose", play.Do("wait 20"));
		play.Do("wait 2");
		// Losing the race takes one of Normal's five lives, hides the board and status, and leaves
		// quest 6 open.
		Assert.Equal("4", Play.Text("Lives Text"));
		Assert.False(Play.Find("Hoverboard").activeSelf);
		Assert.False(Play.Find("Race Status").activeSelf);
		Assert.Equal(RacingManager.RACE_STATE.NOT_RACING, Play.Get<RacingManager>("RacingEvent").raceState);
		Assert.Equal("goal", Play.Quest(6));
	}

	[Fact]
	public void ComboPaysOutWhenTheSliderEmpties () {
		Play play = new Play().Level();
		ScoringManager scoring = Play.Get<ScoringManager>("ScoringManager");
		scoring.captureTriggered(false);
		play.Do("wait 4");
		// Capturing resets the slider. 0.1 seconds after the refill it is above 4.8, and the
		// payout lands between 4.9 and 5.1 seconds after it, so it counts down about five seconds.
		// The first capture's run did not end during the 4-second wait.
		scoring.captureTriggered(false);
		scoring.captureTriggered(false);
		play.Do("wait 0.1");
		Assert.True(Play.Get<UnityEngine.UI.Slider>("Combo Slider").value > 4.8f);
		play.Do("wait 4.8");
		Assert.Equal("0", Play.Text("Score Text"));
		// Three captures in one combo pay 240 together, and only when the slider runs out.
		Assert.Contains("label: +240 (yellow)", play.Do("wait 0.2"));
		Assert.Equal("240", Play.Text("Score Text"));
		Assert.Equal("goal", Play.Quest(0));
	}

	[Fact]
	public void PlayerNameIsLettersAndDigits () {
		Play play = new Play().Level().Ranked();
		play.Do("go End Trigger", "wait 9");
		// A name with a space and an exclamation mark leaves the default unchanged. A longer name
		// is cut to its first eight characters.
		Assert.Contains("field: Player1", play.Do("type Bad Name!", "wait 0.02"));
		Assert.Contains("field: LongName", play.Do("type LongName12345", "wait 0.02"));
		// RightArrow picks the control beside submit, which goes to the main menu without writing
		// a leaderboard file.
		play.Do("RightArrow", "Return");
		Assert.Equal("mainmenu", Application.loadedLevelName);
		Assert.False(System.IO.File.Exists("leaderboard.txt"));
	}

	[Fact]
	public void AnimalsReachTheLastPointOfAContainer () {
		Play play = new Play().Level();
		Vector3 last = Play.Find("AI Target 4").transform.position;
		bool reached = false;
		// Polls every 0.2 seconds for up to 20 seconds of game time, until some Animal(Clone)
		// agent is heading for AI Target 4.
		for (int i = 0; i < 100 && !reached; i++) {
			play.Do("wait 0.2");
			reached = EngineHost.All<NavMeshAgent>().Any(a => a.name == "Animal(Clone)" && a.destination == last);
		}
		Assert.True(reached);
	}
}
