/*
 * Plays deaths, lives and respawns, the music's reaction to death, checkpoints and the helmet.
 * Each test enters the level on Normal, where the player starts with five lives, and uses Minus or
 * hazards to cause a death. A death waits about 2.1 seconds before respawn, which is why most
 * deaths are followed by a 2.2-second wait.
 */
using UnityEngine;
using Xunit;

public class SurvivalTests {
	[Fact]
	public void DeathAndLives () {
		Play play = new Play().Level();
		AudioSource theme = Play.Find("Music").GetComponents<AudioSource>()[0];
		GameObject player = Play.Find("Player");
		Assert.Equal("5", Play.Text("Lives Text"));
		play.Do("wait 3");
		play.Do("go Lava");
		// The theme's playback time at the moment of death is kept to show that it is rewound by
		// the time of respawn.
		float atDeath = theme.time;
		Assert.Equal("4", Play.Text("Lives Text"));
		Assert.False(player.activeSelf);
		Assert.True(Play.Find("Dead Player").GetComponent<Animation>().isPlaying);
		play.Do("wait 0.5");
		Assert.True(theme.pitch < 1);
		play.Do("wait 1.6");
		Assert.True(player.activeSelf);
		Assert.Equal(new Vector3(0, 1, 0), player.transform.position);
		Assert.True(theme.time < atDeath);
		play.Do("wait 2");
		Assert.Equal(1f, theme.pitch);

		play.Do("go Gorilla", "wait 2.2", "go Spider", "wait 2.2");
		// Gorilla and spider each cost a life, leaving 2, and the no-death quest only fails when
		// the whale takes the fourth life.
		Assert.Equal("2", Play.Text("Lives Text"));
		Assert.Equal("goal", Play.Quest(9));
		play.Do("go Killer Whale", "wait 2.2");
		Assert.Equal("1", Play.Text("Lives Text"));
		Assert.Equal("cross", Play.Quest(9));

		float beforeFall = theme.time;
		// Falling below the level returns the player to the spawn point without losing a life or
		// rewinding the music.
		player.transform.position = new Vector3(0, -30, 0);
		play.Do("wait 0.1");
		Assert.Equal(new Vector3(0, 1, 0), player.transform.position);
		Assert.Equal("1", Play.Text("Lives Text"));
		Assert.True(theme.time > beforeFall);
		Assert.Contains("level: gameover", play.Do("Minus", "wait 2.2"));

		// A death in the track's first 1.5 seconds rewinds it to its start.
		play = new Play().Level();
		play.Do("Minus", "wait 2.2");
		// The rewind must not leave the track at a negative time.
		Assert.True(Play.Find("Music").GetComponents<AudioSource>()[0].time >= 0);
	}

	[Fact]
	public void Checkpoints () {
		Play play = new Play().Level();
		Assert.Contains("label: Checkpoint (green)", play.Do("go Checkpoint 1"));
		Assert.True(Play.Find("Checkpoint 1").transform.Find("C_Indicator").gameObject.activeSelf);
		Assert.True(Play.Get<AudioSource>("Checkpoints").isPlaying);
		play.Do("go Checkpoint 2");
		Assert.True(Play.Find("Checkpoint 2").transform.Find("C_Indicator").gameObject.activeSelf);
		Assert.False(Play.Find("Checkpoint 1").transform.Find("C_Indicator").gameObject.activeSelf);
		play.Do("go Default Spawn", "Minus", "wait 2.2");
		// Respawn uses the last checkpoint reached, at (40, 1, 0), not the default spawn at (0, 1,
		// 0).
		Assert.Equal(new Vector3(40, 1, 0), Play.Find("Player").transform.position);
	}

	[Fact]
	public void Helmet () {
		Play play = new Play().Level().Rich();
		play.Buy(1);
		play.Use();
		PlayerStats stats = Play.Get<PlayerStats>("Player");
		Assert.Equal(PlayerStats.HelmetStatus.ON, stats.helmetStatus);
		Assert.True(Play.Find("Helmet").activeSelf);
		Assert.Equal(Item.ItemID.Empty, Play.Get<Item>("Slot 1").item);
		play.Do("Minus");
		// A hit while the helmet is on uses up the helmet instead of a life: it comes off, flies
		// upward and the player flashes.
		Assert.Equal(PlayerStats.HelmetStatus.HIT_COOLDOWN, stats.helmetStatus);
		Assert.Null(Play.Find("Helmet").transform.parent);
		play.Do("wait 0.5");
		Assert.True(Play.Find("Helmet").transform.position.y > 3.5f);
		bool flashed = false;
		for (int i = 0; i < 10; i++) {
			play.Do("wait 0.02");
			flashed |= !stats.playerRenderer.enabled;
		}
		Assert.True(flashed);
		// Lava during the helmet's cooldown costs no life, and after three seconds the helmet is
		// gone, so the next hit takes one.
		play.Do("go Lava");
		Assert.Equal("5", Play.Text("Lives Text"));
		play.Do("go Default Spawn", "wait 3");
		Assert.Equal(PlayerStats.HelmetStatus.OFF, stats.helmetStatus);
		Assert.True(stats.playerRenderer.enabled);
		Assert.False(Play.Find("Helmet").activeSelf);
		play.Do("Minus");
		Assert.Equal("4", Play.Text("Lives Text"));
	}
}
