// Stand-in for the Unity engine (4.x scripting API): only the types and members that src/ calls,
// behaving as the engine does where the scripts rely on it, and a small host surface (Engine) to
// register scenes, load one, run frames and set the input. No physics simulation, no rendering,
// no sound output, no scene files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: scenes, frames, input and contacts.</summary>
	public static class Engine
	{
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<GameObject> doomed = new List<GameObject>();
		static List<MonoBehaviour> building;
		internal static object pendingLoad;
		static int frame;
		static bool mouseWas;
		static HashSet<KeyCode> keysWere = new HashSet<KeyCode>();

		public static bool quit;
		public static readonly List<string> log = new List<string>();
		public static int screenWidth = 800, screenHeight = 480;
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static Vector3 mousePosition, acceleration;
		public static bool mouseHeld;
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>Back to a fresh start: no objects, scenes, saved values or input.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
				DestroyNow(go);
			objects.Clear(); routines.Clear(); doomed.Clear(); scenes.Clear(); log.Clear();
			keysHeld.Clear(); keysWere.Clear(); axes.Clear();
			PlayerPrefs.DeleteAll();
			pendingLoad = null; quit = false; mouseHeld = mouseWas = false;
			touches = new Touch[0]; mousePosition = acceleration = Vector3.zero;
			screenWidth = 800; screenHeight = 480; platform = RuntimePlatform.WindowsEditor;
			Time.timeScale = 1; Time.time = Time.deltaTime = Time.realtimeSinceStartup = Time.timeSinceLevelLoad = 0;
		}

		/// <summary>Registers scene <paramref name="index"/> of the build; <paramref name="build"/> makes its objects.</summary>
		public static void AddScene(int index, string name, Action build)
		{
			scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		/// <summary>Loads a scene at once: what DontDestroyOnLoad keeps stays, the rest goes.</summary>
		public static void Load(int index)
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keep).ToList())
				DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Time.timeSinceLevelLoad = 0;
			List<MonoBehaviour> made = building = new List<MonoBehaviour>();
			if (scenes[index].Value != null)
				scenes[index].Value();
			building = null;
			foreach (MonoBehaviour m in made)
				if (m.gameObject.activeInHierarchy)
					Wake(m);
		}

		/// <summary>One frame of <paramref name="dt"/> unscaled seconds.</summary>
		public static void Frame(float dt = 0.02f)
		{
			frame++;
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Input.mouseDown = mouseHeld && !mouseWas;
			Input.mouseUp = !mouseHeld && mouseWas;
			mouseWas = mouseHeld;
			Input.keysDown = new HashSet<KeyCode>(keysHeld.Except(keysWere));
			keysWere = new HashSet<KeyCode>(keysHeld);

			List<MonoBehaviour> scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour m in scripts)
				if (Live(m) && !m.started)
				{
					m.started = true;
					Call(m, "Start");
				}
			// FixedUpdate runs exactly once per frame, with that frame's deltaTime. Unity runs it
			// on a fixed timestep, so it can run zero or several times in one frame.
			foreach (string phase in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour m in scripts)
					if (Live(m) && m.started)
						Call(m, phase);
			foreach (Coroutine c in routines.ToList())
				if (routines.Contains(c) && c.frame < frame && Time.time >= c.resumeAt)
					Advance(c);
			foreach (MonoBehaviour m in scripts)
				if (Live(m) && m.started)
					Call(m, "LateUpdate");

			foreach (GameObject go in doomed.ToList())
				DestroyNow(go);
			doomed.Clear();
			if (pendingLoad != null)
			{
				object load = pendingLoad;
				pendingLoad = null;
				int index = load is string ? scenes.Where(s => s.Value.Key == (string)load).Select(s => s.Key).DefaultIfEmpty(-1).First() : (int)load;
				if (scenes.ContainsKey(index))
					Load(index);
				else
					Debug.LogError("Level '" + load + "' couldn't be loaded because it has not been added to the build settings.");
			}
		}

		/// <summary>Runs frames of <paramref name="dt"/> for <paramref name="seconds"/> unscaled seconds.</summary>
		public static void Run(float seconds, float dt = 0.02f)
		{
			for (int i = 0; i < Math.Round(seconds / dt); i++)
				Frame(dt);
		}

		/// <summary>Two colliders touched: OnTriggerEnter where either is a trigger, else OnCollisionEnter.</summary>
		public static void Contact(Collider a, Collider b) { Touching(a, b, "Enter"); }

		/// <summary>Two colliders parted: OnTriggerExit or OnCollisionExit.</summary>
		public static void Separate(Collider a, Collider b) { Touching(a, b, "Exit"); }

		static void Touching(Collider a, Collider b, string when)
		{
			if (!a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
				return;
			// No Rigidbody is needed for either message here. Unity sends OnTrigger and
			// OnCollision messages only when at least one of the two objects has a Rigidbody.
			bool trigger = a.isTrigger || b.isTrigger;
			string message = (trigger ? "OnTrigger" : "OnCollision") + when;
			foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList())
				Call(m, message, trigger ? (object)b : new Collision(b));
			foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList())
				Call(m, message, trigger ? (object)a : new Collision(a));
		}

		static bool Live(MonoBehaviour m)
		{
			return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;
		}

		internal static void Added(MonoBehaviour m)
		{
			if (building != null)
				building.Add(m);
			else if (m.gameObject.activeInHierarchy)
				Wake(m);
		}

		internal static void Wake(MonoBehaviour m)
		{
			if (!m.awoken)
			{
				m.awoken = true;
				Call(m, "Awake");
			}
			if (m.enabled && m.gameObject.activeInHierarchy)
				Call(m, "OnEnable");
		}

		internal static void Deactivated(MonoBehaviour m)
		{
			if (m.enabled && m.awoken)
				Call(m, "OnDisable");
			routines.RemoveAll(c => c.owner == m);
		}

		internal static bool Building { get { return building != null; } }

		internal static void Destroy(GameObject go)
		{
			if (go != null && !doomed.Contains(go))
				doomed.Add(go);
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (MonoBehaviour m in go.Scripts())
			{
				if (m.gameObject.activeInHierarchy)
					Deactivated(m);
				if (m.awoken)
					Call(m, "OnDestroy");
			}
			foreach (GameObject o in go.Hierarchy())
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
				objects.Remove(o);
			}
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
		}

		/// <summary>Calls a script's method by name, with one argument where the method takes one.</summary>
		internal static bool Call(MonoBehaviour m, string name, object arg = null)
		{
			string key = m.GetType().FullName + "." + name;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
				methods[key] = method = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			ParameterInfo[] ps = method.GetParameters();
			try
			{
				method.Invoke(m, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static object Convert(object arg, Type type)
		{
			return arg == null || type.IsInstanceOfType(arg) ? arg : System.Convert.ChangeType(arg, type);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (Advance(c))
				routines.Add(c);
			return c;
		}

		static bool Advance(Coroutine c)
		{
			c.frame = frame;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			if (more)
				c.resumeAt = Time.time + (c.routine.Current is WaitForSeconds ? ((WaitForSeconds)c.routine.Current).seconds : 0);
			else
				routines.Remove(c);
			return more;
		}
	}

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		/// <summary>Destroys a GameObject at the end of the frame.</summary>
		public static void Destroy(Object o)
		{
			// Only a GameObject is destroyed here; a component or asset passed in becomes null
			// through the cast, so nothing happens. Unity also destroys components and assets.
			Engine.Destroy(o as GameObject);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.keep = true;
		}

		public override string ToString()
		{
			// Gives the bare name, where Unity appends the type in parentheses, as in "truck
			// (UnityEngine.GameObject)".
			return name;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		internal IEnumerable<GameObject> Hierarchy()
		{
			return new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Hierarchy()));
		}

		internal List<MonoBehaviour> Scripts()
		{
			return Hierarchy().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		/// <summary>Awake and OnEnable for scripts that become active, OnDisable for those that stop.</summary>
		public void SetActive(bool value)
		{
			if (value == active)
				return;
			List<MonoBehaviour> scripts = Scripts().Where(m => m.gameObject.activeInHierarchy != value).ToList();
			if (!value)
				scripts.ForEach(Engine.Deactivated);
			active = value;
			if (value && !Engine.Building)
				scripts.Where(m => m.gameObject.activeInHierarchy).ToList().ForEach(Engine.Wake);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour)
				Engine.Added(c as MonoBehaviour);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		/// <summary>The first active object with this name, or at the end of this path "a/b".</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && Named(o.transform, parts, parts.Length - 1));
		}

		static bool Named(Transform t, string[] parts, int i)
		{
			return t != null && t.name == parts[i] && (i == 0 || Named(t.parent, parts, i - 1));
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		}

		/// <summary>Calls the method on every script of this object, disabled ones too.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!Receive(methodName, value))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName, object value = null)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
				received |= t.gameObject.Receive(methodName, value);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		bool Receive(string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
				received |= Engine.Call(m, methodName, value);
			return received;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value == isEnabled)
					return;
				isEnabled = value;
				MonoBehaviour m = this as MonoBehaviour;
				if (m != null && m.awoken && gameObject.activeInHierarchy)
					Engine.Call(m, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			ParameterInfo[] ps = method.GetParameters();
			return StartCoroutine((IEnumerator)method.Invoke(this, ps.Length == 0 ? null : new[] { Engine.Convert(value, ps[0].ParameterType) }));
		}

		public void StopAllCoroutines()
		{
			Engine.routines.RemoveAll(c => c.owner == this);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;
	}

	/// <summary>Waits in scaled time, so it never ends while Time.timeScale is 0.</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count)
				throw new UnityException("Transform child out of bounds");
			return children[index];
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		public void Rotate(float x, float y, float z)
		{
			localRotation = localRotation * Quaternion.Euler(x, y, z);
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			double r = degrees * Mathf.Deg2Rad / 2;
			float s = (float)Math.Sin(r);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(r));
		}

		/// <summary>Turns about z, then x, then y, as the engine does.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		/// <summary>Angles from 0 to 360.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				double ex = Math.Asin(Math.Max(-1, Math.Min(1, 2 * (w * x - y * z))));
				double ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees(double radians)
		{
			float d = (float)(radians * Mathf.Rad2Deg) % 360;
			return d < 0 ? d + 360 : d;
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			return Euler(-(float)(Math.Asin(f.y) * Mathf.Rad2Deg), (float)(Math.Atan2(f.x, f.z) * Mathf.Rad2Deg), 0);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);

		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Max(0, Math.Min(1, t)); }

		public static float LerpAngle(float a, float b, float t)
		{
			float delta = ((b - a) % 360 + 360) % 360;
			return Lerp(a, a + (delta > 180 ? delta - 360 : delta), t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static RuntimePlatform platform { get { return Engine.platform; } }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLoad = index; }
		public static void LoadLevel(string name) { Engine.pendingLoad = name; }
		/// <summary>
		/// Only logs the address and opens nothing, where Unity opens it in the system's handler,
		/// such as a browser or mail client.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		/// <summary>
		/// Only sets Engine.quit, which the host loop checks after each line. Unity closes the
		/// player and ignores the call in the editor.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Screen
	{
		public static int width { get { return Engine.screenWidth; } }
		public static int height { get { return Engine.screenHeight; } }
	}

	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static bool mouseDown, mouseUp;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		public static Vector3 acceleration { get { return Engine.acceleration; } }
		public static int touchCount { get { return Engine.touches.Length; } }

		public static Touch GetTouch(int index) { return Engine.touches[index]; }
		/// <summary>
		/// Only button 0 is ever held, so buttons 1 and 2 always give false. Unity reports the
		/// right and middle buttons too.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static float GetAxis(string axisName)
		{
			float value;
			// An axis the host never set gives 0 here. Unity throws an ArgumentException for an
			// axis name that is not set up in the input settings.
			return Engine.axes.TryGetValue(axisName, out value) ? value : 0;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and only integers are kept, so nothing survives between runs.
		/// Unity writes them to disk and also stores floats and strings.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	/// <summary>Finds the blank placeholders shipped in a Resources folder beside the program.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object o;
			if (!loaded.TryGetValue(path, out o))
			{
				string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
				string file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
				if (file != null)
				{
					o = Path.GetExtension(file) == ".png" ? (Object)new Texture2D() : new AudioClip();
					o.name = path;
				}
				loaded[path] = o;
			}
			return o;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		public static Object Load(string path, Type systemTypeInstance) { return systemTypeInstance.IsInstanceOfType(Load(path)) ? Load(path) : null; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.log.Add(message + "");
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Log("Error: " + message);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
		}

		/// <summary>The nearest enabled BoxCollider of an active object ahead of the origin.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			// Only BoxColliders are tested, so a ray never hits a WheelCollider or any other
			// collider type. Unity's raycast tests every collider, triggers included by default.
			foreach (BoxCollider box in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()))
			{
				if (!box.enabled)
					continue;
				Transform t = box.transform;
				Vector3 s = t.lossyScale;
				Vector3 o = t.InverseTransformPoint(origin) - box.center;
				Vector3 d = Quaternion.Inverse(t.rotation) * direction;
				d = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
				float near = float.NegativeInfinity, far = distance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float half = box.size[i] / 2;
					if (Math.Abs(d[i]) < 1e-7f)
					{
						if (Math.Abs(o[i]) > half)
							far = float.NegativeInfinity;
						continue;
					}
					float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near >= 0 && near <= far)
				{
					hitInfo = new RaycastHit { collider = box };
					distance = near;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		float HalfHeight(float depth)
		{
			return depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(l.z), w = h * Screen.width / Screen.height;
			return new Vector3((l.x / w + 1) / 2 * Screen.width, (l.y / h + 1) / 2 * Screen.height, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z), w = h * Screen.width / Screen.height;
			Vector3 l = new Vector3((position.x / Screen.width * 2 - 1) * w, (position.y / Screen.height * 2 - 1) * h, position.z);
			return transform.position + transform.rotation * l;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class WheelCollider : Collider
	{
		public float steerAngle, motorTorque, brakeTorque, rpm, radius = 0.5f;
	}

	public struct WheelHit { }
	public class ControllerColliderHit { }

	public class Collision
	{
		public readonly Collider collider;

		public Collision(Collider other)
		{
			collider = other;
		}
	}

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float mass = 1;
		public Vector3 centerOfMass;
		public RigidbodyInterpolation interpolation;
	}

	public class AudioClip : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	/// <summary>Keeps what it was asked to play; makes no sound.</summary>
	public class AudioSource : Behaviour
	{
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float pitch = 1, volume = 1;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }

		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
		public void Play() { isPlaying = true; }
		/// <summary>
		/// The delay is ignored and isPlaying turns true at once. Unity starts playback only after
		/// the given number of seconds.
		/// </summary>
		public void PlayDelayed(float delay) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour { }

	public class AnimationState
	{
		public float length;
	}

	/// <summary>Plays clips by name; the host gives a clip its length through this["clip"].length.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public readonly List<string> played = new List<string>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name))
					states[name] = new AnimationState();
				return states[name];
			}
		}

		public bool Play(string animation)
		{
			// Always records the name and returns true, even for a clip that was never given a
			// length. Unity returns false when the named animation cannot be played.
			played.Add(animation);
			return true;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}

namespace UnityEngine.UI
{
	public class Scrollbar : Behaviour
	{
		public float value;
	}
}
