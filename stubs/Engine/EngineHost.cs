// The stand-in engine's side for its host: scene builders, level loading, frames, input and what was drawn and logged.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class EngineHost {
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		public static List<string> log = new List<string>();
		public static bool quit;
		public static Action afterFrame;

		public static void Register(string scene, Action builder) { builders[scene] = builder; }

		// A fresh start: no scene, time at zero, saved preferences read back.
		public static void Reset() {
			Scene.Clear();
			Time.now = Time.levelStart = 0;
			Time.timeScale = 1;
			Input.EndFrame();
			Input.held.Clear();
			Input.typed = null;
			Application.pending = null;
			AudioListener.volume = 1;
			Random.rng = new System.Random(0);
			PlayerPrefs.Load();
			log.Clear();
			quit = false;
		}

		// The render settings belong to the scene, so a new level starts with its own.
		public static void LoadLevel(string scene) {
			Scene.Clear();
			RenderSettings.fog = false;
			RenderSettings.skybox = null;
			Application.loadedLevelName = scene;
			Time.levelStart = Time.now;
			Scene.building = true;
			try { builders[scene](); } finally { Scene.building = false; }
			Scene.AwakeAll();
		}

		public static void Frame() {
			Scene.Frame();
			if (Application.pending != null) {
				string next = Application.pending;
				Application.pending = null;
				LoadLevel(next);
			}
			if (afterFrame != null) afterFrame();
		}

		public static void Run(float seconds) {
			for (int i = 0, n = Mathf.RoundToInt(seconds / Time.fixedDeltaTime); i < n && !quit; i++) Frame();
		}

		public static void Press(KeyCode key) {
			Input.down.Add(key);
			Frame();
		}

		public static void Hold(KeyCode key, float seconds) {
			Input.held.Add(key);
			Run(seconds);
			Input.held.Remove(key);
		}

		public static void Click() {
			Input.mouse = true;
			Frame();
		}

		public static void Touch() {
			Input.touchList.Add(new Touch { phase = TouchPhase.Began, position = Input.mousePosition });
			Frame();
		}

		public static void Type(string text) {
			Input.typed = text;
			Frame();
		}

		public static List<Drawn> Drawn { get { return GUI.drawn.ToList(); } }

		// Every component of a type in the scene, active or not.
		public static IEnumerable<T> All<T>() where T : Component { return Scene.Components<T>(); }

		// Any object in the scene by name, active or not.
		public static GameObject Find(string name) { return Scene.objects.FirstOrDefault(o => o.name == name && !o.destroyed); }
	}
}
