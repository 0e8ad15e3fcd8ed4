/*
 * Stand-in for the Unity engine API (UnityEngine): only the members the game's scripts call, doing
 * their work in memory. Nothing is rendered; the player loop that drives it is in Player.cs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj)
		{
			// Both branches tear the object down at once in this stub, unlike Unity, which delays
			// the actual destruction until after the current update loop.
			if (obj is GameObject go) go.DestroyTree();
			else if (obj is Component c) { c.SendOnDestroy(); c.destroyed = true; c.gameObject.components.Remove(c); }
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in GameObject.all.ToList())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = source.CloneTree(parent, map);
			foreach (Component c in map.Values.OfType<Component>().ToList()) c.RebindTo(map);
			return original is GameObject ? copy as T : map[original] as T;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			all.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() { return (T)(object)components.FirstOrDefault(c => c is T); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Player.created.Add(c);
		}

		/// <summary>Finds an active object by name, or by a path "a/b/c" that starts at any active object named a.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in all.ToList())
			{
				if (go.name != path[0] || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				for (int i = 1; i < path.Length && t != null; i++) t = t.Find(path[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		internal void DestroyTree()
		{
			foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyTree();
			foreach (Component c in components.ToList()) { c.SendOnDestroy(); c.destroyed = true; }
			destroyed = true;
			transform.parent?.children.Remove(transform);
			all.Remove(this);
		}

		internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(map.Count == 0 ? name + "(Clone)" : name) { active = active };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.SetParent(parent);
			foreach (Component c in components.Where(c => !(c is Transform)))
			{
				Component cc = c.Copy();
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children.ToList()) child.gameObject.CloneTree(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		/// <summary>As Unity does, a behaviour that has woken hears OnDestroy once.</summary>
		internal void SendOnDestroy()
		{
			if (this is Behaviour b && b.awoken && !destroyed) Player.Send(b, "OnDestroy");
		}

		internal Component Copy()
		{
			var c = (Component)MemberwiseClone();
			c.destroyed = false;
			return c;
		}

		/// <summary>Points fields and event listeners that name parts of the original at their copies, as Unity does.</summary>
		internal void RebindTo(Dictionary<object, object> map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(this);
					if (v != null && map.TryGetValue(v, out object mapped)) f.SetValue(this, mapped);
					else if (v is Events.UnityEventBase e) f.SetValue(this, e.CopyFor(map));
				}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Player.coroutines.Add(c);
			return c;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeTime;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Transform parent { get; private set; }
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;

		public Vector3 position
		{
			// Only local positions are summed here, unlike Unity, whose world position also
			// applies each parent's rotation and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent(Transform p)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		/// <summary>
		/// This stub finds only a direct child with exactly this name, unlike Unity's
		/// Transform.Find, which also accepts a path such as a/b.
		/// </summary>
		public Transform Find(string n) { return children.FirstOrDefault(c => c.gameObject.name == n); }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public class Camera : Behaviour { public float orthographicSize; }
	public class Canvas : Behaviour { }
	public class CanvasGroup : Component { public float alpha = 1; }
	public class BoxCollider2D : Component { public Vector2 size; }

	public class ParticleSystem : Component
	{
		public void Play() { Debug.Log("[effect] " + gameObject.name + " plays"); }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool enabled = true;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
			Debug.Log("[audio] " + (clip == null ? gameObject.name : clip.name) + (loop ? " (loop)" : ""));
		}
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// This stub only logs the clip's name and ignores volumeScale, unlike Unity, which plays
		/// the clip at that scaled volume.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { Debug.Log("[audio] " + c.name); }
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public static readonly Texture2D whiteTexture = new Texture2D(4, 4) { name = "white" };
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Reads the size from a PNG's header; no pixels are kept.</summary>
		public bool LoadImage(byte[] data)
		{
			// Only PNG data is accepted here, unlike Unity's LoadImage, which also decodes JPG.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect textureRect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, textureRect = rect, name = texture.name };
		}
	}

	public static class Resources
	{
		internal static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>"X" loads X.bytes as a TextAsset or X.wav as an AudioClip; null when neither exists.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(folder, path);
			if (File.Exists(file + ".bytes")) return new TextAsset { name = path, bytes = File.ReadAllBytes(file + ".bytes") };
			if (File.Exists(file + ".wav"))
			{
				byte[] wav = File.ReadAllBytes(file + ".wav");
				int rate = BitConverter.ToInt32(wav, 28);
				return new AudioClip { name = path, length = (wav.Length - 44) / (float)rate };
			}
			return null;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		/// <summary>
		/// This stub compares components exactly, unlike Unity, whose Vector3 == also counts
		/// vectors within a tiny tolerance as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// A fixed sixtieth of a second scaled by timeScale, unlike Unity, where deltaTime is the
		/// measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60f; } }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool held, down;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		/// <summary>Stand-in only: the host moves the pointer to x, y (pixels from the bottom left) and presses or releases it.</summary>
		public static void SetMouse(float x, float y, bool press)
		{
			mousePosition = new Vector3(x, y, 0);
			if (press && !held) down = true;
			held = press;
		}

		/// <summary>Stand-in only: the key counts as held for the next frame.</summary>
		public static void PressKey(KeyCode key) { keys.Add(key); }

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
	}

	public enum SystemLanguage { Chinese, English, Japanese, ChineseTraditional }

	public static class Application
	{
		public static int targetFrameRate;
		public static SystemLanguage systemLanguage = SystemLanguage.Japanese;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "tamago-data");
		/// <summary>Stand-in only: set once Quit is called.</summary>
		public static bool quitRequested { get; private set; }

		/// <summary>Writes a blank PNG of the screen's size, since nothing is drawn.</summary>
		public static void CaptureScreenshot(string filename)
		{
			Directory.CreateDirectory(persistentDataPath);
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Png.Blank(Screen.width, Screen.height));
		}

		public static void Quit()
		{
			PlayerPrefs.Save();
			quitRequested = true;
			Debug.Log("[app] quit");
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		/// <summary>
		/// This stub keeps only ints, in a text file of key=value lines under persistentDataPath
		/// that is read once on first use. Unity keeps PlayerPrefs in platform storage such as the
		/// registry or a plist.
		/// </summary>
		static Dictionary<string, int> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, int>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						int eq = line.IndexOf('=');
						if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
					}
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue) { return Values().TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values()[key] = value; }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(file, Values().Select(kv => kv.Key + "=" + kv.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	/// <summary>Records what would be drawn this frame, since there is no screen.</summary>
	public static class GUI
	{
		public struct Drawn { public Rect rect; public Color color; public string what; }
		public static Color color = Color.white;
		public static readonly List<Drawn> drawn = new List<Drawn>();
		public static void DrawTexture(Rect position, Texture image) { drawn.Add(new Drawn { rect = position, color = color, what = image.name }); }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { drawn.Add(new Drawn { rect = position, color = color, what = image.name }); }
		public static void Label(Rect position, string text) { drawn.Add(new Drawn { rect = position, color = color, what = "\"" + text + "\"" }); }
	}

	public class SerializeField : Attribute { }
	public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

	internal static class Png
	{
		/// <summary>The 24-byte start of a PNG, enough for LoadImage to read the size.</summary>
		internal static byte[] Blank(int w, int h)
		{
			var b = new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 0, 0, 0, 0, 0 };
			b[18] = (byte)(w >> 8); b[19] = (byte)w; b[22] = (byte)(h >> 8); b[23] = (byte)h;
			return b;
		}
	}
}

namespace UnityEngine.Serialization
{
	public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads at the end of the frame; "Scene/game_result" names the scene game_result, as in Unity.</summary>
		public static void LoadScene(string sceneName)
		{
			Player.pendingScene = sceneName.Substring(sceneName.LastIndexOf('/') + 1);
		}
	}
}
