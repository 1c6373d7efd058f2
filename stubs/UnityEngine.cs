// Stand-in for the Unity engine (UnityEngine and its UI, Events, SceneManagement, SocialPlatforms and EventSystems parts).
// Not the engine: a plain world of game objects, components and their messages, stepped frame by frame by a host
// through Player; what stands for a device or the screen prints a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	// The host's calls, which Unity doesn't have: scenes, a frame step with its input, prefabs kept out of the scene.
	public static class Player
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroying = new List<Object>();
		internal static List<Call> invokes = new List<Call>();
		internal static string loading;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		public static bool quit;

		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public float rate;
		}

		public static void AddScene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static GameObject Asset(GameObject prefab)
		{
			prefab.asset = true;
			return prefab;
		}

		public static void Step(bool mouseDown = false, bool mouseUp = false, KeyCode key = KeyCode.None)
		{
			Input.down = mouseDown;
			Input.up = mouseUp;
			Input.key = key;
			Time.time += Time.deltaTime;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray())
				Wake(g);
			Each(b => { if (!b.started) { b.started = true; Send(b, "Start"); } });
			// Runs exactly one FixedUpdate per frame here, while Unity runs as many as its fixed
			// timestep fits into the elapsed time, possibly none.
			Each(b => { if (b.started) Send(b, "FixedUpdate"); });
			Each(b => { if (b.started) Send(b, "Update"); });
			foreach (Call call in invokes.Where(c => c.time <= Time.time).OrderBy(c => c.time).ToList())
			{
				if (!invokes.Contains(call))
					continue;
				if (call.rate > 0)
					call.time += call.rate;
				else
					invokes.Remove(call);
				Send(call.target, call.method);
			}
			for (int i = 0; i < destroying.Count; i++)
				Remove(destroying[i]);
			destroying.Clear();
			if (loading != null)
			{
				string name = loading;
				loading = null;
				foreach (GameObject g in objects.ToArray())
					if (g.transform.parent == null && !g.keep)
						Remove(g);
				scenes[name]();
				foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray())
					Wake(g);
			}
		}

		internal static IEnumerable<GameObject> Live()
		{
			return objects.Where(g => g.IsLive());
		}

		static void Each(Action<MonoBehaviour> action)
		{
			foreach (GameObject g in objects.ToArray())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
					if (!b.destroyed && b.awoken && g.IsLive())
						action(b);
		}

		internal static void Wake(GameObject g)
		{
			if (!g.IsLive())
				return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				if (!b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
			foreach (Transform child in g.transform.children.ToArray())
				Wake(child.gameObject);
		}

		internal static bool Send(Component target, string name, params object[] args)
		{
			string key = target.GetType().FullName + "." + name;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
				methods[key] = method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log("Exception in " + key + ": " + e.InnerException);
			}
			return true;
		}

		internal static void Remove(Object obj)
		{
			if (obj == null)
				return;
			GameObject g = obj as GameObject;
			if (g == null)
			{
				Kill((Component)obj);
				((Component)obj).gameObject.components.Remove((Component)obj);
				return;
			}
			foreach (Transform child in g.transform.children.ToArray())
				Remove(child.gameObject);
			foreach (Component c in g.components.ToArray())
				Kill(c);
			g.destroyed = true;
			objects.Remove(g);
			if (g.transform.parent != null)
				g.transform.parent.children.Remove(g.transform);
		}

		static void Kill(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken)
			{
				if (c.gameObject.activeInHierarchy)
					Send(b, "OnDisable");
				Send(b, "OnDestroy");
			}
			c.destroyed = true;
			invokes.RemoveAll(i => i.target == c);
		}
	}

	public class Object
	{
		internal bool destroyed;
		public string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source.transform, null, map).gameObject;
			copy.name = source.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(c);
						Object target;
						if (value is Object && map.TryGetValue((Object)value, out target))
							f.SetValue(c, target);
						else if (value is UnityEvent)
							f.SetValue(c, ((UnityEvent)value).Copy());
					}
			Player.Wake(copy);
			return (T)map[original];
		}

		static Transform Copy(Transform source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.gameObject.name);
			copy.activeSelf = source.gameObject.activeSelf;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.localPosition;
			copy.transform.localScale = source.localScale;
			copy.transform.eulerAngles = source.eulerAngles;
			map[source.gameObject] = copy;
			map[source] = copy.transform;
			foreach (Component c in source.gameObject.components.Where(c => !(c is Transform)))
			{
				// MemberwiseClone shares arrays and other plain references with the prefab's
				// component, where Unity gives a clone its own copies of serialized arrays and
				// lists.
				Component clone = c.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.children)
				Copy(child, copy.transform, map);
			return copy.transform;
		}

		public static void Destroy(Object obj)
		{
			Player.destroying.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			Player.Remove(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).keep = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Player.Live().SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool asset;
		internal bool keep;

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get; internal set; }
		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool IsAsset()
		{
			return asset || (transform.parent != null && transform.parent.gameObject.IsAsset());
		}

		internal bool IsLive()
		{
			return !destroyed && !IsAsset() && activeInHierarchy;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Player.Wake(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public static GameObject Find(string name)
		{
			// Matches the whole name only, whereas Unity's Find also accepts a '/'-separated path
			// through the hierarchy.
			return Player.Live().FirstOrDefault(g => g.name == name);
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				received |= Player.Send(b, methodName, value);
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; internal set; }
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
		public Vector3 eulerAngles { get; set; }

		Vector3 lossyScale
		{
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				Vector3 scale = parent == null ? new Vector3(1f, 1f, 1f) : parent.lossyScale;
				Vector3 offset = parent == null ? value : value - parent.position;
				localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
			}
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parent != null)
				parent.children.Remove(this);
			parent = newParent;
			if (parent != null)
				parent.children.Add(this);
			if (worldPositionStays)
				position = world;
		}

		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Player.invokes.Add(new Player.Call { target = this, method = methodName, time = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Player.invokes.RemoveAll(c => c.target == this && c.method == methodName);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		public static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Cos(float f)
		{
			return (float)Math.Cos(f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Max(0f, Math.Min(1f, t));
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return max > min ? random.Next(min, max) : min;
		}

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 s in this stub, so every frame has the same length; in Unity, deltaTime
		/// varies from frame to frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static bool down;
		internal static bool up;
		internal static KeyCode key;

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && up;
		}

		public static bool GetKeyDown(KeyCode keyCode)
		{
			return keyCode == key;
		}
	}

	public class Camera : Component
	{
		public float orthographicSize;
		public float aspect;

		public static Camera main
		{
			// Returns the first live camera in creation order, whereas Unity's Camera.main is the
			// first enabled camera tagged MainCamera.
			get { return FindObjectsOfType<Camera>().FirstOrDefault(); }
		}
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public class Canvas : Component { }

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying;

		/// <summary>
		/// Only prints the clip name and sets isPlaying, which nothing here clears; Unity plays the
		/// clip and isPlaying turns false when the clip ends.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
			Debug.Log("AudioSource plays " + clip.name + (mute ? " (muted)" : ""));
		}
	}

	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";

		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return values;
			}
		}

		/// <summary>
		/// Each set rewrites PlayerPrefs.txt at once as tab-separated key and value lines, while
		/// Unity writes its preferences on quit or on PlayerPrefs.Save.
		/// </summary>
		static void Set(string key, object value)
		{
			Values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
			File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
		}

		public static string GetString(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : "";
		}

		public static int GetInt(string key)
		{
			int value;
			int.TryParse(GetString(key), out value);
			return value;
		}

		public static float GetFloat(string key)
		{
			float value;
			float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
			return value;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value);
		}

		public static void DeleteAll()
		{
			Values.Clear();
			File.Delete(path);
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>
		/// Always Android in this stub; Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>
		/// Only prints the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}

		/// <summary>
		/// Prints a line and sets Player.quit, which ends the host's input loop; Unity closes the
		/// running player.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Player.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// Stands in for the sign-in service: signs the local user in and keeps each leaderboard's reported score.
	public static class Social
	{
		internal static Dictionary<string, long> scores = new Dictionary<string, long>();
		public static readonly SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();

		/// <summary>
		/// Stores the score and calls back with true at once; Unity sends the score to the active
		/// social platform and calls back later with the outcome.
		/// </summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = score;
			Debug.Log("Social.ReportScore " + score + " to " + board);
			callback(true);
		}
	}

	public class AndroidJavaObject
	{
		protected string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public override string ToString()
		{
			return className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			// Builds a new T from the class name and field name joined by a dot, where Unity reads
			// the Java field's value.
			return (T)Activator.CreateInstance(typeof(T), className + "." + fieldName);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			// Only prints the call, where Unity calls the Java method.
			Debug.Log("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public bool authenticated;

		/// <summary>
		/// Signs in at once and always reports success, where Unity asks the platform and may call
		/// back with false.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("Social: the local user signed in");
			callback(true);
		}
	}

	public enum TimeScope { AllTime }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		public static void ShowLeaderboardUI(string leaderboardId, TimeScope timeScope)
		{
			// Only prints the leaderboard id, where Unity opens the Game Center leaderboard view.
			Debug.Log("GameCenter leaderboard " + leaderboardId);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			listeners.Remove(call);
		}

		public void Invoke()
		{
			foreach (UnityAction listener in listeners.ToArray())
				listener();
		}

		internal UnityEvent Copy()
		{
			return new UnityEvent { listeners = new List<UnityAction>(listeners) };
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public UnityEvent onClick = new UnityEvent();
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Player.loading = sceneName;
		}
	}
}
