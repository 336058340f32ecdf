using System.Linq;
using UnityEngine;
using Xunit;
public class DebugProbe {
	[Fact]
	public void Probe () {
		var w = new System.IO.StreamWriter("/tmp/debug.txt");
		Play play = new Play(Play.Achievements(40));
		play.Do("Return");
		for (int i = 0; i < 4; i++) play.Do("DownArrow");
		play.Do("Return", "Space", "Space", "Space", "Space", "Space", "Space", "wait 2");
		w.WriteLine(play.Do("wait 1"));
		w.WriteLine(play.Do("go Boss Trigger", "go Boss 3", "face Boss"));
		Vector3 root = Play.Find("Boss").transform.position;
		GameObject p = Play.Find("Player");
		w.WriteLine("player " + p.transform.position + " fwd " + p.transform.forward);
		for (int i = 0; i < 30; i++) {
			while (!EngineHost.All<LavaRockCollision>().Any(r => r.gameObject.activeSelf && Vector3.Distance(r.transform.position, root) < 1.5f)) play.Do("wait 0.02");
			var rock = EngineHost.All<LavaRockCollision>().First(r => r.gameObject.activeSelf && Vector3.Distance(r.transform.position, root) < 1.5f);
			w.WriteLine("rock v " + rock.GetComponent<Rigidbody>().velocity);
			w.WriteLine(play.Do("attack", "wait 2")); w.Flush();
			if (Application.loadedLevelName != "level01") break;
			w.WriteLine("health " + Play.Get<UnityEngine.UI.Slider>("Boss Health Bar").value + " lives " + Play.Text("Lives Text"));
		}
		w.Close();
	}
}
