// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that the game and its
// host call. Objects, components and the frame loop; Engine is the host's part (frames, taps, prints).
// Positions ignore rotation: the game rotates only its path marks, which hold no collider.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame advances time by this fixed step, unlike Unity, where deltaTime is the
		/// measured frame time.
		/// </summary>
		public const float step = 0.02f;
		public static int frameCount;
		public static string levelToLoad;
		public static List<string> printed = new List<string>();
		public static HashSet<string> installedPackages = new HashSet<string>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool tap;
		internal static Vector3 tapPosition;

		public static void Print(object message)
		{
			printed.Add("" + message);
			Console.WriteLine(message);
		}

		public static void Tap(Vector3 screenPosition)
		{
			tap = true;
			tapPosition = screenPosition;
		}

		/// <summary>Ends every object and clears the state a new run must not inherit.</summary>
		public static void Reset()
		{
			foreach (GameObject obj in objects.ToList()) Object.Destroy(obj);
			coroutines.Clear();
			printed.Clear();
			levelToLoad = null;
			Time.timeScale = 1;
			Time.time = Time.realtimeSinceStartup = 0;
			Screen.width = 720;
			Screen.height = 1280;
			PlayerPrefs.DeleteAll();
		}

		static void Call(object target, string method)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(target, null);
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (b.awoken || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		/// <summary>One frame: Start of new behaviours, Update of the active ones, due Invokes and
		/// coroutines, then time moves on by the fixed step.</summary>
		public static void Frame()
		{
			frameCount++;
			List<MonoBehaviour> live = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live)
				if (b.isActiveAndEnabled && !b.started) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in live)
				if (b.isActiveAndEnabled && b.started) Call(b, "Update");
			foreach (MonoBehaviour b in live)
				foreach (var inv in b.invokes.Where(i => i.Value <= Time.time).ToList())
				{
					b.invokes.Remove(inv.Key);
					if (!b.destroyed) Call(b, inv.Key);
				}
			foreach (Coroutine c in coroutines.ToList())
				if (c.owner.destroyed) coroutines.Remove(c);
				else if (c.Ready) c.Step();
			tap = false;
			Time.realtimeSinceStartup += step;
			Time.time += step * Time.timeScale;
		}
	}

	public class Object
	{
		internal bool destroyed;
		string objName;
		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override string ToString() { return name; }

		/// <summary>
		/// Copy calls no Awake on cloned behaviours, unlike Unity's Instantiate, which wakes those
		/// of an active clone.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Copy();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Destroy acts at once and ignores anything but a GameObject in this stub; Unity delays it
		/// to the end of the frame and also destroys components.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null) return;
			go.transform.SetParent(null);
			go.DestroyTree();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy) WakeTree();
		}

		void WakeTree()
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Awake(b);
			foreach (Transform t in transform.children.ToList()) if (t.gameObject.activeSelf) t.gameObject.WakeTree();
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b) Engine.Awake(b);
			return c;
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name);
			copy.active = active;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			foreach (Component c in components)
				if (!(c is Transform))
				{
					Component clone = c.Clone();
					clone.gameObject = copy;
					copy.components.Add(clone);
				}
			foreach (Transform child in transform.children)
			{
				GameObject childCopy = child.gameObject.Copy();
				childCopy.transform.SetParent(copy.transform);
				childCopy.transform.localPosition = child.localPosition;
			}
			return copy;
		}

		internal void DestroyTree()
		{
			destroyed = true;
			Engine.objects.Remove(this);
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform t in transform.children) t.gameObject.DestroyTree();
		}
	}

	public class Component : Object
	{
		GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public Transform transform { get { return owner.transform; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 lossyScale
		{
			get
			{
				Vector3 p = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		public Vector3 position
		{
			get
			{
				if (parent == null) return localPosition;
				Vector3 s = parent.lossyScale;
				return parent.position + new Vector3(localPosition.x * s.x, localPosition.y * s.y, localPosition.z * s.z);
			}
			set
			{
				if (parent == null) { localPosition = value; return; }
				Vector3 s = parent.lossyScale, d = value - parent.position;
				localPosition = new Vector3(s.x == 0 ? d.x : d.x / s.x, s.y == 0 ? d.y : d.y / s.y, s.z == 0 ? d.z : d.z / s.z);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			if (parent != null) parent.children.Remove(this);
			parent = newParent;
			if (parent != null) parent.children.Add(this);
			position = world;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> routines = new Stack<IEnumerator>();
		internal object waitFor;
		internal int resumeFrame;
		public bool done;

		internal bool Ready
		{
			get
			{
				if (waitFor is WaitForSeconds w) return Time.time >= w.until;
				if (waitFor is Coroutine c) return c.done;
				return Engine.frameCount >= resumeFrame;
			}
		}

		internal void Step()
		{
			while (routines.Count > 0)
			{
				if (!routines.Peek().MoveNext()) { routines.Pop(); continue; }
				waitFor = routines.Peek().Current;
				if (waitFor is IEnumerator nested) { routines.Push(nested); continue; }
				resumeFrame = Engine.frameCount + 1;
				return;
			}
			done = true;
			Engine.coroutines.Remove(this);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal Dictionary<string, float> invokes = new Dictionary<string, float>();

		public static void print(object message) { Engine.Print(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this };
			c.routines.Push(routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		/// <summary>
		/// One pending call per method name here: a second Invoke replaces the first, while Unity
		/// schedules both.
		/// </summary>
		public void Invoke(string methodName, float time) { invokes[methodName] = Time.time + time; }
		public void CancelInvoke(string methodName) { invokes.Remove(methodName); }
	}

	public class WaitForSeconds
	{
		internal float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	public static class Time
	{
		public static float time, realtimeSinceStartup, timeScale = 1;
		public static float deltaTime { get { return Engine.step * timeScale; } }
		/// <summary>
		/// The same fixed step, unlike Unity, which measures the real time of each frame.
		/// </summary>
		public static float unscaledDeltaTime { get { return Engine.step; } }
	}

	public static class Input
	{
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.tap; }
		public static Vector3 mousePosition { get { return Engine.tapPosition; } }
	}

	public static class Screen
	{
		public static int width = 720, height = 1280;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public static Camera[] allCameras
		{
			get { return Engine.objects.Select(o => o.GetComponent<Camera>()).Where(c => c != null && c.isActiveAndEnabled).ToArray(); }
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Ray { origin = new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z), direction = new Vector3(0, 0, 1) };
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) / UnitsPerPixel, Screen.height / 2f + (p.y - c.y) / UnitsPerPixel, p.z - c.z);
		}
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics
	{
		/// <summary>The nearest active BoxCollider whose box, scaled by its object's world scale,
		/// holds the ray's point.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			// Only the ray origin's x and y are tested against each box, with the box's depth
			// ignored; Unity traces the ray through the 3D box volumes.
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
			{
				BoxCollider box = o.GetComponent<BoxCollider>();
				if (box == null) continue;
				Vector3 p = o.transform.position, s = o.transform.lossyScale;
				float distance = p.z - ray.origin.z;
				if (Mathf.Abs(ray.origin.x - p.x) <= Mathf.Abs(box.size.x * s.x) / 2 && Mathf.Abs(ray.origin.y - p.y) <= Mathf.Abs(box.size.y * s.y) / 2
					&& s.x != 0 && s.y != 0 && distance >= 0 && distance < best)
				{
					best = distance;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}

	public static class Application
	{
		/// <summary>
		/// Destroys every object at once and leaves the name for the host to build the scene, where
		/// Unity loads the scene file itself at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.Print("LoadLevel: " + name);
			foreach (GameObject obj in Engine.objects.ToList()) Object.Destroy(obj);
			Engine.levelToLoad = name;
		}

		public static void OpenURL(string url) { Engine.Print("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message); }
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Prints the clip's name instead of playing sound.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Engine.Print("sound: " + clip.name); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory, unlike Unity's PlayerPrefs, which keep them between runs.
		/// </summary>
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }

	public enum TextAnchor { LowerCenter }
}
