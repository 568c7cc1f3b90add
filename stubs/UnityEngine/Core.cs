// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour) and its player loop. No rendering and no physics simulation: each member does the
// plain thing Unity's does, and engine-side effects are printed through Engine.Log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		private static int nextId;
		private readonly int id = ++nextId;
		internal bool destroyed;

		public virtual string name { get; set; } = string.Empty;

		public int GetInstanceID() { return id; }

		/// <summary>
		/// Takes effect at once, not at the end of the frame as in Unity: the object, its children
		/// and their components compare equal to null right away.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject g) {
				foreach (GameObject child in Engine.objects.Where(o => o.transform.IsChildOf(g.transform)).ToList())
					Engine.Remove(child);
			} else if (obj is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>A component keeps its whole object, as in Unity.</summary>
		public static void DontDestroyOnLoad(Object obj) {
			GameObject g = obj as GameObject ?? (obj as Component).gameObject;
			g.kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Component {
			return Engine.objects.SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		static bool Alive(Object o) { return !(o is null) && !o.destroyed; }

		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b) {
			return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return Alive(o); }

		/// <summary>
		/// Unity's version appends the type in brackets after the name, but this one gives the name
		/// alone.
		/// </summary>
		public override string ToString() { return name; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		/// <summary>Layer 2 is Ignore Raycast.</summary>
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject gameObject { get { return this; } }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Unlike Unity, no Awake or OnEnable runs here, so a script first hears Start in
		/// Engine.Frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public T[] GetComponentsInChildren<T>() where T : Component { return transform.GetComponentsInChildren<T>(); }

		/// <summary>Calls the named method on every script of this object, private ones too.</summary>
		public void SendMessage(string methodName, object value = null) {
			// Unity reports an error when no script has the method, but here nothing happens.
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList()) {
				MethodInfo method = m.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					Engine.Call(m, method, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }

		/// <summary>
		/// An undefined tag gives null here, where Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(o => o.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		public T GetComponentInParent<T>() where T : Component {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return null;
		}

		/// <summary>This object's components first, then its children's, depth first.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>(gameObject.components.OfType<T>());
			foreach (Transform child in transform.children)
				found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Transform : Component {
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			// Unity's setter keeps the world position, rotation and scale, but this one keeps the
			// local values, so the object moves with its new parent.
			set {
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		internal bool IsChildOf(Transform other) {
			for (Transform t = this; t != null; t = t.parent)
				if (t == other)
					return true;
			return false;
		}

		static float Rad(float degrees) { return degrees * (float)Math.PI / 180f; }

		/// <summary>Unity turns about Z, then X, then Y.</summary>
		N.Matrix4x4 LocalMatrix() {
			Vector3 e = localEulerAngles;
			return N.Matrix4x4.CreateScale(localScale.x, localScale.y, localScale.z)
				* N.Matrix4x4.CreateRotationZ(Rad(e.z)) * N.Matrix4x4.CreateRotationX(Rad(e.x)) * N.Matrix4x4.CreateRotationY(Rad(e.y))
				* N.Matrix4x4.CreateTranslation(localPosition.x, localPosition.y, localPosition.z);
		}

		N.Matrix4x4 WorldMatrix() { return parent == null ? LocalMatrix() : LocalMatrix() * parent.WorldMatrix(); }

		static Vector3 V(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

		Vector3 Direction(N.Vector3 local) {
			return V(N.Vector3.Normalize(N.Vector3.TransformNormal(local, WorldMatrix())));
		}

		public Vector3 position {
			get { return V(N.Vector3.Transform(N.Vector3.Zero, WorldMatrix())); }
			set {
				N.Vector3 p = new N.Vector3(value.x, value.y, value.z);
				if (parent != null) {
					N.Matrix4x4.Invert(parent.WorldMatrix(), out N.Matrix4x4 inverse);
					p = N.Vector3.Transform(p, inverse);
				}
				localPosition = V(p);
			}
		}

		/// <summary>Plain: the parents' angles add up.</summary>
		public Vector3 eulerAngles {
			get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
		}

		public Vector3 lossyScale {
			get {
				Vector3 s = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public Vector3 forward { get { return Direction(N.Vector3.UnitZ); } }
		public Vector3 up { get { return Direction(N.Vector3.UnitY); } }
		public Vector3 right { get { return Direction(N.Vector3.UnitX); } }

		/// <summary>
		/// Unity composes the turn with the current rotation, so adding the angles agrees with it
		/// only for turns about one axis throughout.
		/// </summary>
		public void Rotate(Vector3 eulers) { localEulerAngles = localEulerAngles + eulers; }
	}

	/// <summary>
	/// Plays the Unity player's part: the live objects, the frame loop and scene loading. The host
	/// sets buildScene and calls Frame.
	/// </summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static Action<string> buildScene;
		public static Action<string> output = Console.WriteLine;
		public static bool ended;
		internal static string sceneToLoad;
		internal static string asyncScene;
		internal static int asyncFrames;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Log(string line) { output(line); }

		internal static void Remove(GameObject g) {
			g.destroyed = true;
			foreach (Component c in g.components)
				c.destroyed = true;
			objects.Remove(g);
		}

		internal static void Call(object target, MethodInfo method, object[] args) {
			try {
				method.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Log("Exception: " + e.InnerException);
			}
		}

		static void Message(string name, MonoBehaviour m) {
			if (m.destroyed || !m.enabled)
				return;
			if (!methods.TryGetValue((m.GetType(), name), out MethodInfo method)) {
				method = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods[(m.GetType(), name)] = method;
			}
			if (method != null)
				Call(m, method, null);
		}

		/// <summary>Ends every object that DontDestroyOnLoad did not keep and builds the scene.</summary>
		public static void Load(string scene) {
			foreach (GameObject g in objects.ToList())
				if (!RootOf(g).gameObject.kept)
					Remove(g);
			Application.loadedLevelName = scene;
			Log("Scene loaded: " + scene);
			buildScene(scene);
		}

		static Transform RootOf(GameObject g) {
			Transform t = g.transform;
			while (t.parent != null)
				t = t.parent;
			return t;
		}

		/// <summary>One frame: Start once, then Update, LateUpdate and OnGUI, then a pending load.</summary>
		public static void Frame() {
			if (asyncScene != null && --asyncFrames <= 0) {
				sceneToLoad = asyncScene;
				asyncScene = null;
			}
			// Unity measures deltaTime from the real frame time, but here each frame lasts a
			// sixtieth of a second times timeScale, and no FixedUpdate is called.
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour m in scripts) {
				if (!m.started && m.enabled && !m.destroyed) {
					m.started = true;
					Message("Start", m);
				}
			}
			foreach (MonoBehaviour m in scripts)
				Message("Update", m);
			foreach (MonoBehaviour m in scripts)
				Message("LateUpdate", m);
			GUI.BeginFrame();
			foreach (MonoBehaviour m in scripts) {
				GUI.enabled = true;
				Message("OnGUI", m);
			}
			Input.EndFrame();
			if (sceneToLoad != null && !ended) {
				string scene = sceneToLoad;
				sceneToLoad = null;
				Load(scene);
			}
		}
	}
}
