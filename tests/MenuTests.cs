/*
 * Plays the main menu, the achievement and difficulty screens, the story intro, difficulty setup
 * at level start, pausing and game over. Each test starts a new Play from the main menu. Some
 * tests first set static fields, or pass saved preferences to the constructor, to choose the state
 * the menus read. FlashesRed polls in short waits, since a chosen option only turns red for a
 * moment.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Checks up to 15 steps of 0.02 seconds, about 0.3 seconds of game time. It returns true at
	/// the first step where the option's text is red, so a flash that starts later counts as false.
	/// </summary>
	static bool FlashesRed (Play play, string option) {
		for (int i = 0; i < 15; i++) {
			play.Do("wait 0.02");
			if (Play.Get<Text>(option).color == Color.red) return true;
		}
		return false;
	}

	[Fact]
	public void MainMenu () {
		Play play = new Play();
		// UpArrow from PLAY wraps to QUIT, and PLAY goes back to white.
		play.Do("UpArrow");
		Assert.True(FlashesRed(play, "QUIT"));
		Assert.Equal(Color.white, Play.Get<Text>("PLAY").color);
		play.Do("DownArrow");
		Assert.True(FlashesRed(play, "PLAY"));

		// The option below PLAY opens a notice whose label and field the host writes into the
		// returned text.
		string shown = play.Do("DownArrow", "Return");
		Assert.Contains("label: To view the leaderboard", shown);
		Assert.Contains("field: http://leaderboard.example/", shown);

		Assert.Contains("field: http://game-blog.example/", play.Do("DownArrow", "DownArrow", "Return"));
		// The credits option's label names the other panel: it reads PATCH NOTES while Credits is
		// shown, and CREDITS again after Return switches to Patch Notes.
		Assert.Equal("PATCH NOTES", Play.Text("CREDITS"));
		Assert.True(Play.Find("Credits").activeSelf);
		play.Do("Return");
		Assert.Equal("CREDITS", Play.Text("CREDITS"));
		Assert.True(Play.Find("Patch Notes").activeSelf);

		play.Do("UpArrow", "Return");
		Assert.True(Play.Find("Achievement Options").activeSelf);
		// Escape leaves the achievement panel and brings back the base options.
		play.Do("Escape");
		Assert.True(Play.Find("Base Options").activeSelf);
		Assert.False(Play.Find("Achievement Options").activeSelf);

		play.Do("UpArrow", "Return");
		Assert.True(EngineHost.quit);
	}

	[Fact]
	public void StartAGame () {
		Play play = new Play();
		// Leftover score, kills and ranking from an earlier run are set here, and the checks below
		// show that starting a game resets all three to 0.
		ScoringManager.score = 300;
		KillEnemy.enemiesKilled = 4;
		QuestManager.ranking = 3;
		play.Do("Return");
		Assert.Equal("0 / 30", Play.Text("Achievement Total"));
		Assert.True(Play.Find("Difficulty Options").activeSelf);
		// The difficulty list starts at NORMAL, so one DownArrow picks HARD before the intro
		// loads.
		Assert.Contains("level: intro", play.Do("DownArrow", "Return"));
		Assert.Equal(GlobalVars.DifficultySetting.HARD, GlobalVars.difficultySetting);
		Assert.Equal(0, ScoringManager.score);
		Assert.Equal(0, KillEnemy.enemiesKilled);
		Assert.Equal(0, QuestManager.ranking);
	}

	[Fact]
	public void Achievements () {
		// Each saved achievement line holds ten flags for one difficulty, and here two Normal
		// flags are earned.
		Play play = new Play("Normal Achievements\t1100000000\n");
		// Opening achievements writes every missing difficulty as ten zero flags, both to
		// PlayerPrefs and to the saved file.
		play.Do("DownArrow", "DownArrow", "Return");
		Assert.Equal("0000000000", PlayerPrefs.GetString("Hard Achievements"));
		Assert.Contains("Evil Achievements\t0000000000", System.IO.File.ReadAllText("PlayerPrefs.txt"));
		// Medal N follows flag N, so with flags 1 and 2 set, medal 2 shows and medal 3 does not.
		Assert.True(Play.Find("Normal Medal 2").activeSelf);
		Assert.False(Play.Find("Normal Medal 3").activeSelf);
		Assert.Equal("2 / 30", Play.Text("Achievement Total"));
		// The target is the count that unlocks the next difficulty: 20 here, and 40 once 20 flags
		// are earned.
		Assert.Equal("20", Play.Text("Achievement Target"));
		play.Do("Return", "Return");
		Assert.False(Play.Find("EVIL").activeSelf);
	}

	[Fact]
	public void StoryIntro () {
		Play play = new Play();
		play.Do("Return", "Return", "wait 0.1");
		string typed = Play.Text("Dialog Text");
		play.Do("wait 0.1");
		// The text typed after 0.2 seconds starts with the text typed after 0.1 seconds, so the
		// line appears bit by bit.
		Assert.StartsWith(typed, Play.Text("Dialog Text"));
		// With the arguments in this order, "Long ago" must start with the typed text, so the
		// typed text is still a prefix of it.
		Assert.StartsWith(Play.Text("Dialog Text"), "Long ago");
		Assert.True(Play.Text("Dialog Text").Length > typed.Length);
		Assert.True(Play.Find("Cut Scene 1").activeSelf);
		Assert.True(Play.Get<Renderer>("Cut Scene 1 Art").material.GetColor("_TintColor").a > 0);
		play.Do("Space", "Return");
		Assert.True(Play.Find("Cut Scene 3").activeSelf);
		Assert.False(Play.Find("Cut Scene 1").activeSelf);
		// The falling dinosaurs appear one second apart.
		Assert.False(Play.Find("Falling Dino 1").activeSelf);
		play.Do("wait 1");
		Assert.True(Play.Find("Falling Dino 1").activeSelf);
		Assert.False(Play.Find("Falling Dino 2").activeSelf);
		play.Do("wait 1");
		Assert.True(Play.Find("Falling Dino 2").activeSelf);
		play.Do("wait 3", "Space", "Space", "Space", "wait 2");
		Assert.Equal("Go now, and save the island!", Play.Text("Dialog Text"));
		play.Do("Space", "wait 0.5");
		// A field of view below 60 means the camera is zooming in before level01 loads.
		Assert.True(Play.Get<Camera>("Main Camera").fieldOfView < 60);
		string shown = play.Do("wait 1.5");
		Assert.Contains("level: level01", shown);
		Assert.DoesNotContain("LEVEL CLEAR!", shown);

		// Forty earned flags unlock the fifth difficulty, whose intro uses a red line and pitch
		// 0.7.
		play = new Play(Play.Achievements(40));
		play.Do("Return");
		for (int i = 0; i < 4; i++) play.Do("DownArrow");
		play.Do("Return", "wait 3");
		Assert.Equal("You foolish reptiles had your chance...", Play.Text("Dialog Text"));
		Assert.Equal(Color.red, Play.Get<Text>("Dialog Text").color);
		Assert.Equal(0.7f, Play.Get<AudioSource>("Intro Manager").pitch);
	}

	[Fact]
	public void LevelStart () {
		Play play = new Play().Level(1);
		Assert.Equal("Hard Sky", RenderSettings.skybox.name);
		Assert.Equal(0.4f, Play.Get<Light>("Sun").intensity);
		Assert.False(RenderSettings.fog);
		Assert.Equal("4", Play.Text("Lives Text"));
		Assert.Equal("Defeat 25 Enemies", Play.Text("Kill Quest Text"));
		Assert.True(Play.Find("Hard Green Coins").activeSelf);
		Assert.False(Play.Find("Normal Green Coins").activeSelf);
		Assert.Equal(10, Play.Get<WolfSpawnManager>("Enemy Spawn Manager").maxWolves);
		play.Do("go Store Entrance");
		Assert.Equal("15", Play.Text("Store Slot 1 Cost"));
		Assert.Equal(60, Play.Get<WhaleEvent>("WhaleEvent").timerLength);
		Assert.Equal("Collect 10 Notes", Play.Text("Notes Quest Text"));
		Assert.False(Play.Find("Apocalypse Event").activeSelf);
		// On Hard, walking into the boss trigger does not start the boss.
		Assert.DoesNotContain("log: started", play.Do("go Boss Trigger"));
	}

	[Fact]
	public void Pause () {
		Play play = new Play().Level();
		Assert.Contains("text Pause Text: PAUSED - click to resume", play.Do("Escape"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Find("Pause Menu").activeSelf);
		Assert.Equal(0, AudioListener.volume);
		// With timeScale at 0, a second of waiting leaves the horse where it was.
		Vector3 horse = Play.Find("Horse").transform.position;
		play.Do("wait 1");
		Assert.Equal(horse, Play.Find("Horse").transform.position);
		// An attack while paused must return within five seconds of real time. If it does not,
		// EngineHost.quit is set before the assertion fails.
		bool returned = System.Threading.Tasks.Task.Run(() => play.Do("attack")).Wait(5000);
		EngineHost.quit |= !returned;
		Assert.True(returned);
		play.Do("click");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Find("Pause Menu").activeSelf);
		Assert.Equal(1, AudioListener.volume);
		Assert.True(Screen.lockCursor);
	}

	[Fact]
	public void GameOver () {
		Play play = new Play().Level();
		// Normal starts with five lives, so five deaths, each followed by 2.2 seconds, end in the
		// gameover scene.
		for (int i = 0; i < 5; i++) play.Do("Minus", "wait 2.2");
		Assert.Equal("gameover", Application.loadedLevelName);
		Color background = Play.Get<SpriteRenderer>("Background").color;
		Quaternion camera = Play.Find("Main Camera").transform.rotation;
		play.Do("wait 1");
		// The background colour and the camera both change over one second, and after five more
		// seconds the main menu loads.
		Assert.NotEqual(background, Play.Get<SpriteRenderer>("Background").color);
		Assert.NotEqual(camera.eulerAngles, Play.Find("Main Camera").transform.rotation.eulerAngles);
		Assert.True(Play.Get<Text>("Game Over Text").color.r < 1);
		Assert.True(Play.Get<AudioSource>("Game Over").isPlaying);
		Assert.Contains("level: mainmenu", play.Do("wait 5"));
	}
}
