// Stand-in for the engine's runtime: the scene, the frame loop, time, input, storage, GUI and debug output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	internal class InvokeEntry {
		public MonoBehaviour target;
		public string method;
		public double due;
		public float rate;
		public long seq;
	}

	internal static class Scene {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static List<KeyValuePair<double, Object>> destroyQueue = new List<KeyValuePair<double, Object>>();
		internal static List<(Collider, Collider)> overlaps = new List<(Collider, Collider)>();
		internal static bool building;
		static long seq;
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static readonly RenderTexture source = new RenderTexture(), destination = new RenderTexture();

		internal static MethodInfo FindMethod(Type type, string name, int args) {
			if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[(type, name, args)] = m;
		}

		static List<Component> all = new List<Component>();
		internal static bool changed = true;

		internal static IEnumerable<T> Components<T>() {
			if (changed) {
				all = objects.Where(o => !o.destroyed).SelectMany(o => o.components).ToList();
				changed = false;
			}
			return all.OfType<T>().Where(c => !((Component)(object)c).destroyed);
		}

		static IEnumerable<MonoBehaviour> Live() {
			return Components<MonoBehaviour>().Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy).ToList();
		}

		static void Send(string message) {
			foreach (MonoBehaviour b in Live())
				if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) b.Call(message);
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate) {
			invokes.Add(new InvokeEntry { target = target, method = method, due = Time.now + delay, rate = rate, seq = seq++ });
		}

		internal static void Clear() {
			foreach (GameObject o in objects) {
				o.destroyed = true;
				foreach (Component c in o.components) c.destroyed = true;
			}
			objects.Clear();
			changed = true;
			invokes.Clear();
			destroyQueue.Clear();
			overlaps.Clear();
		}

		internal static void AwakeAll() {
			foreach (GameObject o in objects.ToArray())
				if (o.activeInHierarchy) foreach (Component c in o.components.ToArray()) c.AwakeOnce();
		}

		internal static void Frame() {
			// Every frame is exactly one fixed step scaled by timeScale, and FixedUpdate runs once
			// per frame, unlike Unity, where deltaTime follows real frame time and FixedUpdate can
			// run zero or several times a frame.
			float dt = Time.fixedDeltaTime * Time.timeScale;
			Time.deltaTime = dt;
			Time.now += dt;
			for (int pass = 0; pass < 10; pass++) {
				List<MonoBehaviour> fresh = Live().Where(b => !b.started).ToList();
				if (fresh.Count == 0) break;
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					b.Call("Start");
				}
			}
			if (Time.timeScale > 0) {
				Send("FixedUpdate");
				PhysicsStep(dt);
			}
			Send("Update");
			if (Time.timeScale > 0) RunInvokes();
			foreach (Animation a in Components<Animation>().Where(a => a.gameObject.activeInHierarchy)) a.Advance(dt);
			foreach (AudioSource s in Components<AudioSource>()) s.Advance(dt);
			GUI.drawn.Clear();
			GUI.color = Color.white;
			Send("OnGUI");
			Camera main = Camera.main;
			if (main != null)
				foreach (MonoBehaviour b in main.GetComponents<MonoBehaviour>())
					if (b.enabled && b.started) b.Call("OnRenderImage", source, destination);
			FlushDestroy();
			Input.EndFrame();
		}

		static void RunInvokes() {
			for (int guard = 0; guard < 10000; guard++) {
				InvokeEntry next = invokes.Where(i => i.due <= Time.now + 1e-6).OrderBy(i => i.due).ThenBy(i => i.seq).FirstOrDefault();
				if (next == null) return;
				if (next.target.destroyed) { invokes.Remove(next); continue; }
				if (next.rate < 0) invokes.Remove(next);
				else next.due = next.rate > 0 ? next.due + next.rate : Time.now + 1e-5;
				next.target.Call(next.method);
			}
		}

		static void FlushDestroy() {
			foreach (KeyValuePair<double, Object> pair in destroyQueue.Where(p => p.Key <= Time.now + 1e-6).ToList()) {
				destroyQueue.Remove(pair);
				if (pair.Value is GameObject go) Kill(go);
				else if (pair.Value is Component c && !c.destroyed) {
					c.destroyed = true;
					c.gameObject.components.Remove(c);
					changed = true;
				}
			}
			invokes.RemoveAll(i => i.target.destroyed);
		}

		static void Kill(GameObject go) {
			if (go.destroyed) return;
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
			changed = true;
		}

		static void PhysicsStep(float dt) {
			foreach (Rigidbody r in Components<Rigidbody>().Where(r => r.gameObject.activeInHierarchy).ToList()) r.Step(dt);
			foreach (NavMeshAgent a in Components<NavMeshAgent>().Where(a => a.enabled && a.gameObject.activeInHierarchy).ToList()) a.Step(dt);
			List<Collider> live = LiveColliders();
			Vector3[] at = live.Select(c => c.transform.position).ToArray();
			List<(Collider, Collider)> now = new List<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++) {
					Collider a = live[i], b = live[j];
					// Overlap is only centre distance under the summed radii and needs no
					// Rigidbody, unlike Unity, which tests collider shapes and needs a Rigidbody
					// on one side for trigger messages.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Vector3.Distance(at[i], at[j]) < a.radius + b.radius)
						now.Add((a, b));
				}
			HashSet<(Collider, Collider)> before = new HashSet<(Collider, Collider)>(overlaps), current = new HashSet<(Collider, Collider)>(now);
			List<(Collider, Collider)> ended = overlaps.Where(p => !current.Contains(p)).ToList();
			overlaps = now;
			foreach ((Collider a, Collider b) in ended)
				if (a.Live && b.Live) Trigger("OnTriggerExit", a, b);
			foreach ((Collider a, Collider b) in now) {
				if (!a.Live || !b.Live) continue;
				Trigger(before.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter", a, b);
			}
		}

		internal static List<Collider> LiveColliders() { return Components<Collider>().Where(c => c.Live).ToList(); }

		static void Trigger(string message, Collider a, Collider b) {
			foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>()) if (a.Live && b.Live) m.Call(message, b);
			foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>()) if (a.Live && b.Live) m.Call(message, a);
		}
	}

	public static class Time {
		internal static double now, levelStart;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale = 1;
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
	}

	public enum KeyCode { None, Return, Tab, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow, Minus, W, A, S, D }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
		internal static bool mouse;
		internal static List<Touch> touchList = new List<Touch>();
		internal static string typed;
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKey(KeyCode key) { return held.Contains(key) || down.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouse; }
		/// <summary>
		/// The mouse always sits at the screen centre, unlike Unity, which reports the pointer's
		/// position.
		/// </summary>
		public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0); } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		internal static void EndFrame() {
			down.Clear();
			mouse = false;
			touchList.Clear();
		}
	}

	public static class Application {
		internal static string pending;
		public static string loadedLevelName { get; internal set; }
		public static bool isWebPlayer { get { return false; } }
		public static void LoadLevel(string name) { pending = name; }
		public static void Quit() { EngineHost.quit = true; }
	}

	public static class Screen {
		/// <summary>
		/// The screen is always 800 by 600 here, unlike Unity, where it follows the window.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
		public static bool showCursor { get; set; }
		public static bool lockCursor { get; set; }
	}

	public static class Debug {
		public static void Log(object message) { EngineHost.log.Add(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Log("Warning: " + message); }
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, string> values = new Dictionary<string, string>();
		internal const string File = "PlayerPrefs.txt";
		internal static void Load() {
			values.Clear();
			if (System.IO.File.Exists(File))
				foreach (string line in System.IO.File.ReadAllLines(File)) {
					string[] kv = line.Split('\t');
					if (kv.Length == 2) values[kv[0]] = kv[1];
				}
		}
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void Save() { System.IO.File.WriteAllLines(File, values.Select(kv => kv.Key + "\t" + kv.Value)); }
	}

	public static class Resources {
		public static Object Load(string path) {
			// Only a PNG file beside the program counts, and a hit comes back as a Texture2D
			// holding just a name, unlike Unity, which loads assets of any type with their
			// contents.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			return System.IO.File.Exists(file) ? new Texture2D { name = Path.GetFileName(path) } : null;
		}
	}

	public class Drawn {
		public string kind, text;
		public Color color;
		public override string ToString() { return kind + " \"" + text + "\" " + color; }
	}

	public static class GUI {
		internal static List<Drawn> drawn = new List<Drawn>();
		public static Color color = Color.white;
		public static bool changed;
		public static void Label(Rect position, string text) { drawn.Add(new Drawn { kind = "label", text = text, color = color }); }
		public static string TextField(Rect position, string text) { return TextField(position, text, int.MaxValue); }
		public static string TextField(Rect position, string text, int maxLength) {
			if (Input.typed != null) {
				text = Input.typed.Length > maxLength ? Input.typed.Substring(0, maxLength) : Input.typed;
				Input.typed = null;
			}
			drawn.Add(new Drawn { kind = "field", text = text, color = color });
			return text;
		}
	}

	public static class RectTransformUtility {
		/// <summary>
		/// The camera is ignored and the world x and y come back unchanged, unlike Unity, which
		/// projects the point through the camera.
		/// </summary>
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return new Vector2(worldPoint.x, worldPoint.y); }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = SphereCastAll(ray, 0, float.MaxValue).OrderBy(h => h.distance).FirstOrDefault();
			return hitInfo.collider != null;
		}

		// Every collider a sphere of the radius meets moving along the ray within maxDistance; one it is already moving into is met at 0.
		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance) {
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Scene.LiveColliders()) {
				float reach = c.radius + radius;
				Vector3 toCentre = c.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction);
				float miss = toCentre.sqrMagnitude - along * along;
				if (along < 0 || miss >= reach * reach) continue;
				float d = Math.Max(0, along - (float)Math.Sqrt(reach * reach - miss));
				if (d <= maxDistance) hits.Add(new RaycastHit { collider = c, distance = d });
			}
			return hits.ToArray();
		}
	}

	public static class Graphics {
		/// <summary>
		/// Both overloads do nothing, unlike Unity, which copies the source into dest.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public static class RenderSettings {
		public static Material skybox;
		public static bool fog;
	}
}
