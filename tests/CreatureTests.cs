/*
 * Play through creature behaviour: each test builds a level with the Play helper, feeds it command
 * strings such as go, attack and wait, and then checks scene objects, component states, UI texts
 * and quest marks. The string each Do call returns is searched for log, label and text lines, and
 * a test joins those strings when a message may come during any of several steps. Timing checks
 * bracket an event between two waits, one just short of the moment and one just past it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CreatureTests {
	/// <summary>
	/// Matches exact names, so instantiated copies are counted under their (Clone) suffix.
	/// </summary>
	static int Count (string name) { return EngineHost.All<Transform>().Count(t => t.name == name); }

	[Fact]
	public void KillingEnemies () {
		Play play = new Play().Level();
		// Starting the static counter at 9 means the one kill below brings it to 10, the value
		// checked next to quest 4's tick.
		KillEnemy.enemiesKilled = 9;
		Assert.Contains("log: kill enemy", play.Do("go Spider 3", "attack"));
		Assert.False(Play.Find("Spider").activeSelf);
		GameObject dead = GameObject.Find("Dead Spider(Clone)");
		// The spider is deactivated, not destroyed, at first, so its position can still be
		// compared with the corpse spawned in its place.
		Assert.Equal(Play.Find("Spider").transform.position, dead.transform.position);
		Assert.True(dead.GetComponent<Animation>()["Spider_Die"].enabled);
		Assert.Equal(10, KillEnemy.enemiesKilled);
		Assert.Equal("tick", Play.Quest(4));
		// No coins by 1.4 seconds but two by 1.6, with spider and corpse both gone, brackets the
		// drop between those times.
		play.Do("wait 1.4");
		Assert.Equal(0, Count("Coin(Clone)"));
		play.Do("wait 0.2");
		Assert.Null(Play.Find("Spider"));
		Assert.Null(Play.Find("Dead Spider(Clone)"));
		Assert.Equal(2, Count("Coin(Clone)"));
	}

	[Fact]
	public void Wolves () {
		Play play = new Play().Level();
		// Waits until 59.9 seconds after level load, minus the time Level already spent, so the
		// wolf's absence here and presence 0.2 seconds later pin its spawn near 60 seconds; the
		// invariant culture keeps a dot as the decimal point in any locale.
		play.Do("wait " + (59.9f - Time.timeSinceLevelLoad).ToString(System.Globalization.CultureInfo.InvariantCulture));
		Assert.Null(GameObject.Find("Wolf(Clone)"));
		play.Do("wait 0.2");
		GameObject wolf = GameObject.Find("Wolf(Clone)");
		WolfSpawnManager spawner = Play.Get<WolfSpawnManager>("Enemy Spawn Manager");
		Assert.Equal(1, spawner.currentWolves);
		AudioSource[] sounds = wolf.GetComponents<AudioSource>();
		bool footsteps = false;
		for (int i = 0; i < 60; i++) {
			play.Do("wait 0.02");
			footsteps |= sounds[0].isPlaying && sounds[1].isPlaying == false;
		}
		Assert.True(footsteps);
		Assert.True(sounds[1].isPlaying || sounds[0].isPlaying);
		play.Do("wait 2");
		Assert.True(wolf.GetComponent<Animation>()["Allosaurus_Walk"].enabled);

		// Killing this wolf must bring the spawner's count to 0 and leave lives at 5.
		play.Do("go Wolf(Clone) 3", "attack", "wait 2.5");
		Assert.Equal(0, spawner.currentWolves);
		Assert.Equal(3, Count("Coin(Clone)"));
		Assert.Equal("5", Play.Text("Lives Text"));

		play.Do("go Default Spawn", "wait 60");
		wolf = GameObject.Find("Wolf(Clone)");
		sounds = wolf.GetComponents<AudioSource>();
		// The go step at 25 starts the wolf's third sound and raises its agent speed to 20, while
		// lives fall only after the go step at 3.
		play.Do("go Wolf(Clone) 25", "wait 0.1");
		Assert.True(sounds[2].isPlaying);
		Assert.Equal(20, wolf.GetComponent<NavMeshAgent>().speed);
		play.Do("wait 1");
		Assert.True(wolf.GetComponent<Animation>()["Allosaurus_Attack02"].enabled);
		Assert.True(Vector3.Distance(wolf.transform.position, Play.Find("Player").transform.position) < 6);
		Assert.Equal("5", Play.Text("Lives Text"));
		play.Do("go Wolf(Clone) 3");
		Assert.Equal("4", Play.Text("Lives Text"));

		// Each pass waits, returns to the spawn point and waits 58 seconds; afterwards the
		// spawner's count and the live wolf objects must both be five.
		for (int i = 0; i < 5; i++) play.Do("wait 2.2", "go Default Spawn", "wait 58");
		Assert.Equal(5, spawner.currentWolves);
		Assert.Equal(5, Count("Wolf(Clone)"));

		play = new Play().Level(2);
		play.Do("wait 30.1", "go Wolf(Clone) 25", "wait 3");
		Assert.Equal("2", Play.Text("Lives Text"));
	}

	[Fact]
	public void HerdingAndScore () {
		Play play = new Play().Level();
		play.Do("wait 10.5");
		Assert.Equal(10, Count("Animal(Clone)"));
		Assert.All(EngineHost.All<AnimalAI>().Where(a => a.gameObject.activeSelf), a => Assert.True(a.GetComponent<Animation>().isPlaying));
		// The output of this step and the next wait are joined so the capture, combo, extra life
		// and score labels can appear in either.
		string shown = play.Do("go Animal Spawn Manager 10");
		Assert.Contains(EngineHost.All<AnimalAI>(), a => a.GetComponents<AudioSource>()[1].isPlaying);
		Assert.Contains(EngineHost.All<AnimalAI>(), a => a.GetComponents<AudioSource>()[0].isPlaying);
		shown += play.Do("wait 12");
		Assert.Contains("log: Captured", shown);
		Assert.Contains("label: Combo 10 (yellow)", shown);
		Assert.Contains("label: 1 UP! (green)", shown);
		Assert.Equal("6", Play.Text("Lives Text"));
		Assert.Contains("label: +1500 (yellow)", shown);
		Assert.Equal("1500", Play.Text("Score Text"));
		Assert.Equal("tick", Play.Quest(0));
		Assert.Equal("tick", Play.Quest(1));
		Assert.Equal("tick", Play.Quest(2));
		play.Do("go Default Spawn", "wait 3");
		Assert.True(Count("Animal(Clone)") < 10);
	}

	[Fact]
	public void OtherCreatures () {
		Play play = new Play().Level();
		HorseAI horse = Play.Get<HorseAI>("Horse");
		NavMeshAgent spider = Play.Get<NavMeshAgent>("Spider");
		Transform whale = Play.Find("Killer Whale").transform;
		Transform dino = Play.Find("Wandering Dino").transform;
		Vector3 banyan = Play.Find("Banyan").transform.position;
		System.Collections.Generic.HashSet<int> horsePoints = new System.Collections.Generic.HashSet<int>();
		System.Collections.Generic.HashSet<Vector3> spiderPoints = new System.Collections.Generic.HashSet<Vector3>();
		Vector3 whaleStart = whale.position;
		float farthest = 0;
		// 300 steps of 0.1 seconds cover 30 seconds; the sets collect each distinct horse waypoint
		// index and spider destination seen.
		for (int i = 0; i < 300; i++) {
			play.Do("wait 0.1");
			horsePoints.Add(horse.nextLocationIndex);
			spiderPoints.Add(spider.destination);
			Assert.True(Vector3.Distance(whale.position, new Vector3(-150, 0, 100)) < 20);
			farthest = System.Math.Max(farthest, Vector3.Distance(dino.position, banyan));
		}
		Assert.Equal(4, horsePoints.Count);
		Assert.Equal(3, spiderPoints.Count);
		Assert.NotEqual(whaleStart, whale.position);
		Assert.True(farthest > 10 && farthest < 70);
		play.Do("go Wandering Dino");
		Assert.True(Vector3.Distance(banyan, dino.position) < 1);
	}

	[Fact]
	public void ApocalypseBoss () {
		Play play = new Play(Play.Achievements(40)).Level(4);
		Assert.True(Play.Find("Apocalypse Event").activeSelf);
		Assert.Equal(new Vector3(300, 1, 0), Play.Find("Player").transform.position);
		Assert.Equal("1", Play.Text("Lives Text"));
		Assert.Contains("log: started", play.Do("go Boss Trigger"));
		float fightStart = Time.time;
		Assert.True(Play.Find("Boss").activeSelf);
		Assert.True(Play.Find("Boss Health Bar").activeSelf);
		Assert.Equal("100", Play.Text("Boss Timer"));
		Assert.Equal(PlayerStats.HelmetStatus.ON, Play.Get<PlayerStats>("Player").helmetStatus);
		Assert.False(Play.Find("Safe Zone").activeSelf);
		Assert.False(Play.Find("Wall Gorilla").activeSelf);
		play.Do("wait 2.1");
		Assert.Contains("log: hit by rock", play.Do("go Lava Rock(Clone)"));
		Assert.Equal(PlayerStats.HelmetStatus.HIT_COOLDOWN, Play.Get<PlayerStats>("Player").helmetStatus);
		// Going back to the trigger after being hit must not restart the fight, so no new started
		// log appears.
		Assert.DoesNotContain("log: started", play.Do("go Boss Arena Start", "go Boss Trigger"));

		play.Do("go Boss Arena Start", "go Boss 3.5", "face Boss");
		UnityEngine.UI.Slider health = Play.Get<UnityEngine.UI.Slider>("Boss Health Bar");
		Vector3 root = Play.Find("Boss").transform.position;
		bool green = false;
		// Each round waits frame by frame until a lava rock comes within 1.5 of the boss's
		// position, attacks, notes whether any rock turned green, then waits 0.5; the loop ends at
		// zero health or once the level is no longer level01.
		while (health.value > 0 && Application.loadedLevelName == "level01") {
			do play.Do("wait 0.02");
			while (health.value > 0 && !EngineHost.All<LavaRockCollision>().Any(r => Vector3.Distance(r.transform.position, root) < 1.5f));
			play.Do("attack");
			green |= EngineHost.All<Renderer>().Any(r => r.name == "Lava Rock(Clone)" && r.material.color == Color.green);
			play.Do("wait 0.5");
		}
		Assert.True(green);
		Assert.True(Play.Find("Level Clear Event").activeSelf);
		Assert.False(Play.Find("Boss Timer").activeSelf);
		Assert.Equal("0", Play.Text("Result Value"));
		// Waits until 100.5 seconds after the fight began, but never less than 9, so the boss
		// timer would have run out by then.
		float toTimerEnd = System.Math.Max(9, 100.5f - (Time.time - fightStart));
		string shown = play.Do("wait " + toTimerEnd.ToString(System.Globalization.CultureInfo.InvariantCulture));
		Assert.DoesNotContain("level: gameover", shown);
		Assert.DoesNotContain("text Boss Timer", shown);
		play.Do("type Rex", "wait 0.02", "Return");
		Assert.Matches("^Rex\\|50\\|[0-9]+\n$", System.IO.File.ReadAllText("leaderboard.txt"));

		play = new Play(Play.Achievements(40)).Level(4);
		play.Do("go Boss Trigger");
		// Without beating the boss, game over must come between 99.9 and 100.1 seconds after the
		// trigger.
		Assert.DoesNotContain("level: gameover", play.Do("wait 99.9"));
		Assert.Contains("level: gameover", play.Do("wait 0.2"));
	}
}
