// Stand-in for the engine's object model: objects, game objects, components, transforms and behaviours.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) {
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			GameObject clone = source.Clone();
			// Here the clone is always activated, unlike Unity, where a copy of an inactive object
			// stays inactive.
			clone.SetActive(true);
			return original is Component ? clone.GetComponent(original.GetType()) : clone;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object clone = Instantiate(original);
			Transform t = clone is Component c ? c.transform : ((GameObject)clone).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) {
			if (Dead(obj)) return;
			Scene.destroyQueue.Add(new KeyValuePair<double, Object>(Time.time + t, obj));
		}

		public static T FindObjectOfType<T>() where T : Object {
			return Scene.Components<T>().FirstOrDefault(c => ((Component)(object)c).gameObject.activeInHierarchy);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] types) {
			this.name = name;
			transform = typeof(RectTransform).IsAssignableFrom(types.FirstOrDefault() ?? typeof(object)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Scene.objects.Add(this);
			Scene.changed = true;
			foreach (Type t in types.Skip(transform is RectTransform ? 1 : 0)) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			// Only Awake is run when an object becomes active in this stub; OnEnable and OnDisable
			// are never called on activation or deactivation, unlike Unity.
			if (!was && activeInHierarchy) AwakeTree();
		}

		void AwakeTree() {
			foreach (Component c in components.ToArray()) c.AwakeOnce();
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.active) child.gameObject.AwakeTree();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Scene.changed = true;
			if (activeInHierarchy) c.AwakeOnce();
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().Where(c => !c.destroyed).ToArray(); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}
		void Collect<T>(List<T> found) where T : Component {
			if (!activeInHierarchy) return;
			found.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children) child.gameObject.Collect(found);
		}
		public T GetComponentInParent<T>() where T : Component {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}

		public void SendMessage(string methodName) {
			MonoBehaviour[] receivers = GetComponents<MonoBehaviour>().Where(b => b.Has(methodName, 0)).ToArray();
			// Unity reports a missing receiver as an error by default; this stub writes it as a
			// plain log message.
			if (receivers.Length == 0) Debug.Log("SendMessage " + methodName + " to " + name + " has no receiver!");
			foreach (MonoBehaviour b in receivers) b.Call(methodName);
		}

		/// <summary>
		/// Only the object's own name is compared in this stub, so a path such as "Parent/Child"
		/// finds nothing, unlike Unity, which resolves it through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			return Scene.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) {
			return Scene.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		internal GameObject Clone() {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(null, map);
			copy.name = name + "(Clone)";
			copy.active = false;
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Key is Component c) ((Component)pair.Value).CopyFrom(c, map);
			return copy;
		}

		GameObject CloneTree(Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy.active = active;
			copy.tag = tag;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.parentTransform = parent;
			if (parent != null) parent.children.Add(copy.transform);
			foreach (Component c in components.Skip(1)) {
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				cc.gameObject = copy;
				copy.components.Add(cc);
				Scene.changed = true;
				map[c] = cc;
			}
			foreach (Transform child in transform.children) child.gameObject.CloneTree(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool awoken;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() where T : Component { return gameObject.GetComponentInParent<T>(); }

		internal virtual void AwakeOnce() { awoken = !Scene.building; }

		// Engine components copy every field; scripts copy their public fields, as a saved object would.
		internal virtual void CopyFrom(Component source, Dictionary<Object, Object> map) {
			bool script = this is MonoBehaviour;
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Private fields marked with SerializeField are skipped in this stub, whereas
					// Unity copies them into a clone as it does public fields.
					if (script && (!f.IsPublic || t.Assembly == typeof(Component).Assembly)) continue;
					if (f.Name == "<gameObject>k__BackingField") continue;
					f.SetValue(this, Remap(f.GetValue(source), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map) {
			Transform s = (Transform)source;
			localPosition = s.localPosition;
			localRotation = s.localRotation;
			localScale = s.localScale;
		}

		Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public void SetParent(Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			position = pos;
			rotation = rot;
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 local = parent.rotation.inverse * (value - parent.position);
				Vector3 s = parent.lossyScale;
				localPosition = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
			}
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.inverse * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		/// <summary>
		/// This stub matches direct children by name only, so a path such as "a/b" gives null,
		/// unlike Unity, which follows the path through nested children.
		/// </summary>
		public Transform Find(string n) { return children.FirstOrDefault(c => c.gameObject.name == n); }
		public bool IsChildOf(Transform t) {
			for (Transform p = this; p != null; p = p.parent) if (p == t) return true;
			return false;
		}
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 target) {
			Vector3 dir = target - position;
			if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal override void AwakeOnce() {
			if (awoken || Scene.building) return;
			awoken = true;
			Call("Awake");
		}

		internal object Call(string method, params object[] args) {
			MethodInfo m = Scene.FindMethod(GetType(), method, args.Length);
			return m == null ? null : m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
		}

		internal bool Has(string method, int argCount) { return Scene.FindMethod(GetType(), method, argCount) != null; }

		public void Invoke(string methodName, float time) { Scene.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Scene.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Scene.invokes.RemoveAll(i => i.target == this && i.method == methodName); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
