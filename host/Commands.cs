// Reads the player's typed commands, drives the engine stand-in and reports what changed.
// go, face and attack stand in for the player controller, which was never part of the game's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Commands {
	/// <summary>
	/// Clip name the player's attack plays; Attack also polls this entry's enabled state to know
	/// when the swing ends, so it has to match the clip name BuildPlayer gives the player.
	/// </summary>
	const string AttackClip = "Allosaurus_Attack02";
	/// <summary>
	/// Lines gathered during one command; cleared at the start of each Run and copied out at its
	/// end, so the list handed back does not change on later runs.
	/// </summary>
	readonly List<string> output = new List<string>();
	/// <summary>
	/// String forms of drawn items already reported; Run seeds it with everything on screen before
	/// the command, so Collect prints only what appears during it.
	/// </summary>
	readonly HashSet<string> seen = new HashSet<string>();
	/// <summary>
	/// Last shown text of each Text component, null while hidden; replaced by an empty map when the
	/// level changes, so the new scene's labels are judged afresh.
	/// </summary>
	Dictionary<Text, string> texts = new Dictionary<Text, string>();
	/// <summary>
	/// Index of the next EngineHost.log entry to print; Collect moves it past each entry it prints.
	/// </summary>
	int logged;
	/// <summary>
	/// Starts null, so the first Collect that sees a named level reports it.
	/// </summary>
	string level;

	public Commands () {
		// A static hook, so the most recently built Commands gets every frame's Collect call,
		// including those in the middle of multi-frame commands such as wait or attack.
		EngineHost.afterFrame = Collect;
	}

	// Starts the game afresh at the main menu.
	public List<string> Start () {
		// Builders are registered under their scene names before mainmenu is loaded; wait 0 passes
		// through Run so the opening state is collected and returned like any command's output.
		Scenes.Register();
		EngineHost.Reset();
		EngineHost.LoadLevel("mainmenu");
		return Run("wait 0");
	}

	public List<string> Run (string line) {
		// Per-command reset: output is emptied and seen refilled with what is drawn now, so only
		// newly drawn items are reported.
		output.Clear();
		seen.Clear();
		foreach (Drawn d in EngineHost.Drawn) seen.Add(d.ToString());
		// rest keeps everything after the first word and its space, inner spaces included: "type
		// hello world" gives rest "hello world", while words[1] is only "hello".
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length + 1) : "";
		// Any first word not listed is taken as a KeyCode name and pressed, e.g. "Tab"; an unknown
		// name makes Enum.Parse throw ArgumentException, which Program prints after "? ".
		switch (words.Length == 0 ? "" : words[0]) {
		case "": break;
		case "wait": EngineHost.Run(Number(rest)); break;
		// hold takes a KeyCode name and a number, e.g. "hold W 2".
		case "hold": EngineHost.Hold(Key(words[1]), Number(words[2])); break;
		case "click": EngineHost.Click(); break;
		case "touch": EngineHost.Touch(); break;
		case "type": EngineHost.Type(rest); break;
		case "quit": EngineHost.quit = true; break;
		case "go": Go(rest); break;
		// Flat puts the target at the player's own height, so LookAt turns the player only around
		// the vertical axis.
		case "face": Player().transform.LookAt(Flat(Target(rest).transform.position)); break;
		case "attack": Attack(); break;
		default: EngineHost.Press(Key(words[0])); break;
		}
		// Collect runs once more after the command, which covers commands that run no frame, such
		// as face or quit.
		Collect();
		return new List<string>(output);
	}

	/// <summary>
	/// The invariant culture makes "." the decimal point whatever the machine's locale.
	/// </summary>
	static float Number (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static KeyCode Key (string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name); }
	static GameObject Player () { return Target("Player"); }
	static Vector3 Flat (Vector3 p) { return new Vector3(p.x, Player().transform.position.y, p.z); }

	static GameObject Target (string name) {
		// A miss in both lookups throws ArgumentException; Program reports it and reads the next
		// line.
		GameObject target = GameObject.Find(name) ?? EngineHost.Find(name);
		if (target == null) throw new ArgumentException("nothing is called " + name);
		return target;
	}

	/// <summary>
	/// "go Sign 3" stops 3 short of Sign; a name ending in a number is taken whole when
	/// EngineHost.Find knows it, so "go Note 5" reaches Note 5 and "go Note 5 2" stops 2 short of
	/// it.
	/// </summary>
	void Go (string args) {
		string[] words = args.Split(' ');
		float distance;
		string name = args;
		if (words.Length > 1 && EngineHost.Find(args) == null && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out distance)) {
			name = args.Substring(0, args.LastIndexOf(' '));
		} else {
			distance = 0;
		}
		GameObject player = Player();
		GameObject target = Target(name);
		Vector3 destination = target.transform.position;
		Vector3 way = destination - player.transform.position;
		// Worked case: player at (0,1,0), Sign at (0,1,30), "go Sign 3": way is 30 long, the cast
		// covers 27, and with nothing in the way the player lands at (0,1,27).
		if (way.magnitude > distance) {
			// A solid body on the way, other than the player's or the target's own, stops the walk short of it.
			Ray ray = new Ray(player.transform.position, way);
			// The sphere has the player's own radius and reaches only to the stopping point;
			// triggers never block, and the nearest remaining hit wins.
			RaycastHit block = Physics.SphereCastAll(ray, player.GetComponent<Collider>().radius, way.magnitude - distance)
				.Where(h => !h.collider.isTrigger && h.collider.gameObject != player && h.collider.gameObject != target)
				.OrderBy(h => h.distance).FirstOrDefault();
			// With no blocker, FirstOrDefault yields a default hit whose collider is null.
			if (block.collider == null) {
				player.transform.position = destination - way.normalized * distance;
			} else {
				// The player advances along the way by the hit distance, where the swept sphere
				// first touches the blocker.
				player.transform.position += way.normalized * block.distance;
				output.Add("blocked: " + block.collider.name);
			}
		}
		// One frame runs whether or not the player moved, and its results reach output through
		// Collect.
		EngineHost.Frame();
	}

	void Attack () {
		// With time stopped no attack starts and no frame runs.
		if (Time.timeScale == 0) return;
		GameObject player = Player();
		// Found by its exact child name; BuildPlayer creates it as a disabled trigger.
		Collider hitBox = player.transform.Find("PlayerAttackHitBox").GetComponent<Collider>();
		player.animation.Play(AttackClip);
		hitBox.enabled = true;
		// Always runs at least one frame, then keeps stepping while the player exists, is active,
		// the clip still plays and quit is unset.
		do {
			EngineHost.Frame();
		} while (player != null && player.activeInHierarchy && player.animation[AttackClip].enabled && !EngineHost.quit);
		hitBox.enabled = false;
	}

	// Called after every frame, so what shows only for a moment is reported too.
	void Collect () {
		// A new level is reported once and its Text components start with no remembered text.
		if (Application.loadedLevelName != level) {
			level = Application.loadedLevelName;
			output.Add("level: " + level);
			texts = new Dictionary<Text, string>();
		}
		for (; logged < EngineHost.log.Count; logged++) output.Add("log: " + EngineHost.log[logged]);
		foreach (Drawn d in EngineHost.Drawn) {
			// HashSet.Add returns false for an item already present, so each drawn item prints at
			// most once per command.
			if (seen.Add(d.ToString())) output.Add(d.kind + ": " + d.text + " (" + ColourName(d.color) + ")");
		}
		// A text is printed when it comes on screen and when it changes there; hidden, it is remembered as null.
		foreach (Text t in EngineHost.All<Text>()) {
			// Null when the component is disabled or its object is inactive anywhere up the
			// hierarchy.
			string shown = t.enabled && t.gameObject.activeInHierarchy ? t.text : null;
			string before;
			texts.TryGetValue(t, out before);
			// Lives Text going from null to "" stays silent, "" to "3" prints, and "3" to ""
			// prints; a missing key leaves before as null.
			if (shown != null && shown != before && (before != null || shown != "")) output.Add("text " + t.name + ": " + shown);
			texts[t] = shown;
		}
	}

	static string ColourName (Color c) {
		string[] names = { "white", "black", "red", "green", "blue", "yellow", "grey" };
		Color[] colours = { Color.white, Color.black, Color.red, Color.green, Color.blue, Color.yellow, Color.grey };
		// Array.IndexOf compares with Equals, so only an exact listed constant gets a name; any
		// other colour prints via ToString.
		int i = Array.IndexOf(colours, c);
		return i < 0 ? c.ToString() : names[i];
	}
}
