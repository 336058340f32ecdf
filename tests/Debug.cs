using UnityEngine;
using Xunit;
public class DebugProbe {
	[Fact]
	public void Probe () {
		var w = new System.IO.StreamWriter("/tmp/debug.txt");
		Play play = new Play().Level();
		play.Buy(4);
		play.Do("go WhaleEvent");
		play.Use(0);
		for (int i = 0; i < 3; i++) {
			w.WriteLine(play.Do("go Sardine(Clone) 2"));
			w.WriteLine("player " + Play.Find("Player").transform.position + " whale " + Play.Find("Killer Whale").transform.position);
			w.WriteLine(play.Do("attack", "wait 1.5"));
			w.WriteLine("whale " + Play.Find("Killer Whale").transform.position + Play.Text("Lives Text"));
		}
		w.Close();
	}
}
