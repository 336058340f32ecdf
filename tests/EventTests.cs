/*
 * Play scripted events end to end: each test buys and uses items through the Play helper, moves
 * with go steps, and checks dialog texts, event timers, music, cameras, quests and lives as
 * simulated time passes. Several tests then start a second, fresh level to check a variant, such
 * as a failed event or the Apocalypse setting.
 */
using UnityEngine;
using Xunit;

public class EventTests {
	/// <summary>
	/// Only the first playing source counts: if it holds another clip the answer is false even when
	/// a later source plays the clip asked for.
	/// </summary>
	static bool Playing (string clip) {
		foreach (AudioSource s in Play.Find("Music").GetComponents<AudioSource>()) {
			if (s.isPlaying) return s.clip.name == clip;
		}
		return false;
	}

	[Fact]
	public void MagnetFinale () {
		Play play = new Play().Level().Rich();
		play.Buy(2);
		play.Do("go Chest 2");
		play.Use(0);
		play.Do("go Default Spawn");
		play.Use(1);
		Assert.Equal("Magnet is useless here.", Play.Text("Dialog Text"));
		play.Do("go MagnetEvent");
		play.Use(1);
		Assert.False(Play.Find("Gorilla").activeSelf);
		Assert.True(Play.Find("Dying Gorilla").activeSelf);
		Assert.Equal("15", Play.Text("Magnet Timer"));
		Assert.True(Playing("Magnet_Music"));
		play.Do("wait 4");
		Transform gorilla = Play.Find("Dying Gorilla").transform;
		// Rounding absorbs float error in the scale and angle reached after four seconds.
		Assert.Equal(5, Mathf.RoundToInt(gorilla.localScale.x));
		Assert.Equal(270, Mathf.RoundToInt(gorilla.eulerAngles.x));
		Assert.NotNull(GameObject.Find("Lava Rock(Clone)"));
		float lava = Play.Find("Lava").transform.position.y;
		// By 12.5 seconds the lava must have sunk and the explosion camera taken over, and the
		// explosion log must come within the next three.
		play.Do("wait 8.5");
		Assert.True(Play.Find("Lava").transform.position.y < lava);
		Assert.Equal(Play.Find("Explosion Camera"), Camera.main.gameObject);
		Assert.Contains("log: Explosion at (150.0, 30.0, 400.0)", play.Do("wait 3"));
		Assert.False(Play.Find("Lava").activeSelf);
		// Quest 5 is still a goal after the explosion and turns to a tick only after seven more
		// seconds.
		Assert.Equal("goal", Play.Quest(5));
		play.Do("wait 7");
		Assert.Equal("tick", Play.Quest(5));
		Assert.True(Playing("Main_Theme"));
		Assert.Equal(Play.Find("Main Camera"), Camera.main.gameObject);
		Assert.Equal("5", Play.Text("Lives Text"));

		// On Apocalypse the volcano erupts every half second.
		play = new Play(Play.Achievements(40)).Level(4);
		play.Buy(2);
		play.Do("go Chest 2");
		play.Use(0);
		play.Do("go MagnetEvent");
		play.Use(1);
		play.Do("wait 1");
		Assert.Equal(2, System.Linq.Enumerable.Count(EngineHost.All<Transform>(), t => t.name == "Lava Rock(Clone)"));
	}

	[Fact]
	public void HoverboardRace () {
		Play play = new Play().Level().Rich();
		play.Buy(3);
		play.Use(0);
		Assert.Equal("You don't have the confidence to ride this thing out in the open yet!", Play.Text("Dialog Text"));
		play.Do("go StartPosition");
		play.Use(0);
		// The countdown text goes 3, 2, 1 a second apart and is hidden 3.1 seconds in.
		Assert.Equal("3", Play.Text("Race Timer"));
		Assert.True(Play.Find("Hoverboard").activeSelf);
		Assert.True(Playing("Race_Music"));
		play.Do("wait 1");
		Assert.Equal("2", Play.Text("Race Timer"));
		play.Do("wait 1");
		Assert.Equal("1", Play.Text("Race Timer"));
		play.Do("wait 1.1");
		Assert.False(Play.Find("Race Timer").activeSelf);
		Assert.Equal("2nd", Play.Text("Race Status"));
		// Holding W first takes the lead, then wins the race.
		Assert.Contains("text Race Status: 1st", play.Do("hold W 10"));
		Assert.Contains("log: Win", play.Do("hold W 6"));
		play.Do("wait 2.1");
		Assert.Equal("tick", Play.Quest(6));
		Assert.True(Play.Find("Player").activeSelf);
		Assert.True(Play.Find("Player").transform.position.z > 400);

		play.Use(0);
		Assert.True(Play.Find("Hoverboard").activeSelf);
		Assert.Equal(Play.Find("Riding Camera"), Camera.main.gameObject);
		Transform board = Play.Find("Hoverboard").transform;
		Vector3 start = board.position;
		// A free ride after the race: W must move the board, A must turn it, and Space must leave
		// it.
		play.Do("hold W 1");
		Assert.True(Vector3.Distance(start, board.position) > 0.5f);
		float heading = board.eulerAngles.y;
		play.Do("hold A 0.5");
		Assert.NotEqual(heading, board.eulerAngles.y);
		play.Do("Space");
		Assert.False(Play.Find("Hoverboard").activeSelf);
		Assert.True(Play.Find("Player").activeSelf);
	}

	[Fact]
	public void RadioAndWhale () {
		Play play = new Play().Level();
		play.Buy(4);
		play.Use(0);
		Assert.Equal("Too far away for sardines to hear radio", Play.Text("Dialog Text"));
		play.Do("go WhaleEvent");
		play.Use(0);
		Assert.Equal("75", Play.Text("Whale Timer"));
		Assert.True(Playing("Whale_Music"));
		Assert.Equal(3, System.Linq.Enumerable.Count(EngineHost.All<KillEnemy>(), k => k.name == "Sardine(Clone)"));
		string shown = "";
		// Each round goes to a sardine and attacks it, joining the output so the win log can come
		// from any step.
		for (int i = 0; i < 3; i++) shown += play.Do("go Sardine(Clone) 2", "attack");
		shown += play.Do("wait 1.5");
		Assert.Contains("log: Win", shown);
		Assert.Equal("5", Play.Text("Lives Text"));
		Assert.Equal("Killer Whale: Cheers bud, now watch out while I dive back into where I belong!", Play.Text("Dialog Text"));
		play.Do("wait 3");
		Assert.Equal("tick", Play.Quest(7));
		Assert.False(Play.Get<Rigidbody>("Killer Whale").isKinematic);
		play.Do("wait 5");
		Assert.Null(GameObject.Find("Killer Whale"));
		play.Use(0);
		Assert.Equal("The sardines have already reacted to the radio!", Play.Text("Dialog Text"));

		play = new Play().Level();
		play.Buy(4);
		play.Do("go WhaleEvent");
		play.Use(0);
		// The whale timer starts at 75, so a 76-second wait with no sardines killed must log a
		// loss.
		Assert.Contains("log: Lose", play.Do("wait 76"));
		play.Do("wait 0.1");
		Assert.Null(GameObject.Find("Sardine(Clone)"));
		Assert.Equal("goal", Play.Quest(7));
		Assert.True(Playing("Main_Theme"));
	}
}
