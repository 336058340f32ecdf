using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void StartAGame () {
		Play play = new Play();
		string shown = play.Do("Return", "DownArrow", "Return");
		Assert.Contains("level: intro", shown);
		Assert.Equal(GlobalVars.DifficultySetting.HARD, GlobalVars.difficultySetting);
	}
}
