// Stand-in for the engine's built-in components: colliders, bodies, renderers, animation, audio, cameras and agents.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 1;
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public float mass = 1;
		public Vector3 velocity, angularVelocity;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddTorque(Vector3 torque) { if (!isKinematic) angularVelocity += torque / mass * Time.fixedDeltaTime; }
		/// <summary>
		/// Integrates with a fixed gravity of 9.81 downward and no drag or collisions in this stub,
		/// whereas Unity uses Physics.gravity, the body's drag and its colliders.
		/// </summary>
		internal void Step(float dt) {
			if (isKinematic) return;
			velocity += new Vector3(0, -9.81f, 0) * dt;
			transform.position += velocity * dt;
			transform.Rotate(angularVelocity * Mathf.Rad2Deg * dt);
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class RenderTexture : Texture { }
	public class Shader : Object { }

	public class Material : Object {
		Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { name = source.name; shader = source.shader; properties = new Dictionary<string, object>(source.properties); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string property, Color value) { properties[property] = value; }
		public Color GetColor(string property) { return properties.TryGetValue(property, out object v) ? (Color)v : Color.white; }
		public void SetFloat(string property, float value) { properties[property] = value; }
		public float GetFloat(string property) { return properties.TryGetValue(property, out object v) ? (float)v : 0; }
		public void SetVector(string property, Vector2 value) { properties[property] = value; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material[] mats = { new Material((Shader)null) };
		bool instanced;
		public Material[] materials { get { return mats; } set { mats = value; instanced = false; } }
		public Material material {
			get {
				if (!instanced) {
					mats = (Material[])mats.Clone();
					mats[0] = new Material(mats[0]) { name = mats[0].name + " (Instance)" };
					instanced = true;
				}
				return mats[0];
			}
			set { mats = new[] { value }; instanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Color color = Color.white; }

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object {
		public float length = 1;
	}

	public class AnimationState {
		public bool enabled;
		public float speed = 1;
		public float time;
		public string name;
		public AnimationClip clip;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return time / length; } }
	}

	public class Animation : Behaviour {
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		List<AnimationState> states = new List<AnimationState>();

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map) {
			Animation s = (Animation)source;
			clip = s.clip;
			wrapMode = s.wrapMode;
			playAutomatically = s.playAutomatically;
			states = s.states.Select(x => new AnimationState { name = x.name, clip = x.clip, speed = x.speed, wrapMode = x.wrapMode }).ToList();
		}

		internal override void AwakeOnce() {
			base.AwakeOnce();
			if (awoken && playAutomatically) Play();
		}

		public void AddClip(AnimationClip newClip, string newName) {
			newClip.name = newName;
			states.Add(new AnimationState { name = newName, clip = newClip });
			if (clip == null) clip = newClip;
		}
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public bool isPlaying { get { return states.Any(s => s.enabled); } }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name) {
			AnimationState state = this[name];
			if (state == null) return false;
			foreach (AnimationState s in states.Where(s => s != state)) { s.enabled = false; s.time = 0; }
			if (!state.enabled) state.time = 0;
			state.enabled = true;
			return true;
		}
		/// <summary>
		/// This stub switches at once with no blending, unlike Unity, where CrossFade fades the new
		/// animation in over a period, 0.3 seconds by default.
		/// </summary>
		public void CrossFade(string name) { Play(name); }

		internal void Advance(float dt) {
			foreach (AnimationState s in states.Where(s => s.enabled)) {
				s.time += dt * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (mode != WrapMode.Loop && mode != WrapMode.PingPong && mode != WrapMode.ClampForever && s.time >= s.length) {
					s.enabled = false;
					s.time = 0;
				}
			}
		}
	}

	public class AudioClip : Object {
		public float length = 1;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1, volume = 1, time;
		public bool loop, playOnAwake;
		public bool isPlaying { get; private set; }
		double scheduledEnd = -1;

		internal override void AwakeOnce() {
			base.AwakeOnce();
			if (awoken && playOnAwake) Play();
		}

		public void Play() { isPlaying = true; time = 0; }
		public void Stop() { isPlaying = false; }
		public void SetScheduledEndTime(double t) { scheduledEnd = t; }

		internal void Advance(float dt) {
			if (!isPlaying) return;
			time += dt * pitch;
			float length = clip == null ? 0 : clip.length;
			if (scheduledEnd >= 0 && AudioSettings.dspTime >= scheduledEnd) isPlaying = false;
			else if (time >= length) {
				if (loop && length > 0) time -= length;
				else isPlaying = false;
			}
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			GameObject oneShot = new GameObject("One shot audio");
			oneShot.transform.position = position;
			AudioSource source = oneShot.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(oneShot, clip == null ? 0 : clip.length);
		}
	}

	// The audio clock runs with the stand-in's game time, as its sources do.
	public static class AudioSettings {
		public static double dspTime { get { return Time.now; } }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public static Camera main {
			get { return Scene.Components<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera" && c.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// The screen position is ignored in this stub: the ray always starts at the camera and
		/// points along its forward axis, whereas Unity aims it through the given pixel.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = transform.rotation.inverse * (position - transform.position);
			float scale = Screen.height / 2f / (float)System.Math.Tan(fieldOfView * System.Math.PI / 360);
			float depth = System.Math.Max(local.z, 0.01f);
			return new Vector3(Screen.width / 2f + local.x / depth * scale, Screen.height / 2f + local.y / depth * scale, local.z);
		}
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class Animator : Behaviour {
		internal List<string> triggers = new List<string>();
		/// <summary>
		/// This stub only records the trigger's name; unlike Unity, no animator state machine reads
		/// it, so setting a trigger changes no animation.
		/// </summary>
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		Vector3? target;
		bool stopped;
		public Vector3 destination { get { return target ?? transform.position; } set { SetDestination(value); } }
		public bool SetDestination(Vector3 target) { this.target = target; stopped = false; return true; }
		public void Stop() { stopped = true; }
		/// <summary>
		/// Moves in a straight line at constant speed, with no path, obstacles or acceleration,
		/// unlike Unity's agent, which follows a path over the navigation mesh.
		/// </summary>
		internal void Step(float dt) {
			if (stopped || target == null) return;
			Vector3 toTarget = target.Value - transform.position;
			float step = speed * dt;
			if (toTarget.magnitude <= step) transform.position = target.Value;
			else {
				transform.position += toTarget.normalized * step;
				transform.LookAt(new Vector3(target.Value.x, transform.position.y, target.Value.z));
			}
		}
	}
}
