using System.Reflection;
using UnityEngine;
using Xunit;

public class WorldTests {
	[Fact]
	public void MovingPlatform () {
		Play play = new Play().Level();
		Transform platform = Play.Find("Platform").transform;
		Transform player = Play.Find("Player").transform;
		play.Do("go Platform");
		// The player has just been sent onto the platform, so this offset must hold on every step
		// while the player rides along.
		float gap = player.position.x - platform.position.x;
		float x = platform.position.x;
		bool reversed = false;
		float last = 0;
		// 225 waits of 0.02 seconds each cover 4.5 seconds; every wait must move the platform
		// exactly 0.1 units (5 units per second) one way or the other.
		for (int i = 0; i < 225; i++) {
			play.Do("wait 0.02");
			float step = platform.position.x - x;
			x = platform.position.x;
			Assert.Equal(0.1f, System.Math.Abs(step), 3);
			// The size of each step is fixed at 0.1, so a step that differs from a nonzero
			// previous one means the direction flipped.
			reversed |= last != 0 && step != last;
			last = step;
			Assert.Equal(gap, player.position.x - platform.position.x, 3);
		}
		Assert.True(reversed);
		// Once the player leaves the platform, it must stay put for a full second.
		play.Do("go Default Spawn");
		Vector3 left = player.position;
		play.Do("wait 1");
		Assert.Equal(left, player.position);
	}

	[Fact]
	public void Cameras () {
		Play play = new Play().Level(2);
		Transform rain = Play.Find("Rain").transform;
		Assert.True(rain.gameObject.activeSelf);
		Assert.Equal(Play.Find("Main Camera").transform, rain.parent);
		// Rain keeps the local offset (0, 10, 0) under whichever camera it is attached to.
		Assert.Equal(new Vector3(0, 10, 0), rain.localPosition);
		play.Do("go Store Entrance");
		Assert.Equal(Play.Find("Store Camera").transform, rain.parent);
		Assert.Equal(new Vector3(0, 10, 0), rain.localPosition);
		Assert.False(Play.Find("Main Camera").activeSelf);
		play.Do("go Default Spawn");
		Assert.Equal(Play.Find("Main Camera").transform, rain.parent);
		Assert.False(Play.Find("Store Camera").activeSelf);
		// After leaving, the store camera is both inactive and untagged.
		Assert.Equal("Untagged", Play.Find("Store Camera").tag);
	}

	static Material Effect (string scene) {
		ImageEffectBase effect = Play.Find("Main Camera").GetComponent<ImageEffectBase>();
		// The scene name is checked first so the returned material belongs to the expected level.
		Assert.Equal(scene, Application.loadedLevelName);
		return (Material)typeof(ImageEffectBase).GetProperty("material", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(effect);
	}

	[Fact]
	public void SmallBehaviours () {
		// Play starts from this one tab-separated line of data.
		Play play = new Play("Normal Achievements\t1000000000\n");
		play.Do("wait 0.02");
		Assert.IsType<VortexEffect>(Play.Find("Main Camera").GetComponent<ImageEffectBase>());
		Assert.Equal(50, Effect("mainmenu").GetFloat("_Angle"));
		play.Do("DownArrow", "DownArrow", "Return");
		Transform medal = Play.Find("Normal Medal 1").transform;
		Vector3 turn = medal.eulerAngles;
		play.Do("wait 0.1");
		Assert.NotEqual(turn, medal.eulerAngles);
		play.Do("Return", "Return", "DownArrow", "DownArrow", "Return", "wait 0.1");
		Assert.IsType<TwirlEffect>(Play.Find("Main Camera").GetComponent<ImageEffectBase>());
		Assert.Equal(50, Effect("intro").GetFloat("_Angle"));
		Assert.Contains("log: Box", play.Do("Space", "Space", "Space", "Space", "Space", "Space", "wait 2"));

		Transform box = Play.Find("Box").transform;
		float x = box.position.x;
		play.Do("wait 1");
		// Over one second the box moves 3 units to the right.
		Assert.Equal(x + 3, box.position.x, 3);
		Transform rain = Play.Find("Rain").transform;
		Assert.NotEqual(Vector3.zero, rain.parent.eulerAngles);
		// The rain's parent is rotated, yet the rain itself keeps zero world rotation.
		Assert.Equal(Vector3.zero, rain.eulerAngles);
		Animation howl = Play.Get<Animation>("Gorilla");
		Animation keeper = Play.Get<Animation>("Store Keeper");
		for (int i = 0; i < 10; i++) {
			play.Do("wait 0.5");
			// If the howl is between plays at this moment, one more 0.02 second wait is allowed
			// before the check.
			if (!howl.isPlaying) play.Do("wait 0.02");
			Assert.True(howl.isPlaying);
			Assert.True(keeper.isPlaying);
		}
		Assert.Contains("log: SendMessage OnMouseDown to Player has no receiver!", play.Do("touch"));
		play.Do("go Default Spawn", "Minus", "Minus", "Minus", "Minus", "wait 3");
		// Together with the earlier presses, this makes eight Minus presses, with waits between
		// them, before the gameover scene is checked.
		for (int i = 0; i < 4; i++) play.Do("wait 2.2", "Minus");
		play.Do("wait 2.2");
		Assert.NotNull(Effect("gameover"));
	}
}
