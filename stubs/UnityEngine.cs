// Stand-in for the Unity engine (not Unity itself): objects, components, frames, invokes, coroutines,
// input, scene loads and player preferences, enough for the game's scripts to run without a renderer.
// The host (example/) builds each scene through Engine.SceneBuilder and runs frames with Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the stand-in: the scene, the running invokes and coroutines, and the frame.</summary>
	internal static class Engine
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();

		internal static readonly List<Invocation> Invokes = new List<Invocation>();

		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();

		/// <summary>Builds scene n; registered by the host.</summary>
		internal static Action<int> SceneBuilder;

		internal static int? PendingLevel;

		internal static bool Quit;

		internal static int FrameCount;

		/// <summary>Seconds of tolerance for due times reached by summing frame times.</summary>
		private const double Epsilon = 1e-5;

		/// <summary>Drops the scene, the time and the saved preferences, then builds scene 0.</summary>
		internal static void Reset()
		{
			PlayerPrefs.values.Clear();
			Time.now = 0d;
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			Quit = false;
			Input.held.Clear();
			Input.mousePosition = Input.acceleration = default(Vector3);
			Load(0);
		}

		internal static void Load(int level)
		{
			Objects.Clear();
			Invokes.Clear();
			Coroutines.Clear();
			PendingLevel = null;
			Application.loadedLevel = level;
			SceneBuilder(level);
		}

		/// <summary>Calls a method of a script by name, private ones too, as Unity calls its messages.</summary>
		internal static object Call(object target, string method, params object[] args)
		{
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return info?.Invoke(target, info.GetParameters().Length == 0 ? null : args);
		}

		/// <summary>Every script of the scene, on active and inactive objects.</summary>
		internal static List<MonoBehaviour> Scripts() => Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		/// <summary>Runs one frame of the given unscaled length.</summary>
		internal static void Frame(float seconds)
		{
			FrameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			List<Rigidbody> bodies = Objects.SelectMany(o => o.components.OfType<Rigidbody>()).ToList();
			foreach (Rigidbody body in bodies)
			{
				body.force = default(Vector3);
				body.torque = default(Vector3);
			}
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour script in scripts.Where(s => s.gameObject.activeSelf && !s.started))
			{
				script.started = true;
				Call(script, "Start");
			}
			foreach (string message in new[] { "Update", "FixedUpdate", "OnGUI" })
			{
				foreach (MonoBehaviour script in scripts.Where(s => s.gameObject.activeSelf && s.started))
				{
					Call(script, message);
				}
			}
			foreach (Invocation invoke in Invokes.ToList())
			{
				if (Invokes.Contains(invoke) && invoke.owner.gameObject.activeSelf && invoke.due <= Time.now + Epsilon)
				{
					if (invoke.repeatRate < 0f)
					{
						Invokes.Remove(invoke);
					}
					invoke.due += invoke.repeatRate;
					Call(invoke.owner, invoke.method);
				}
			}
			foreach (Coroutine routine in Coroutines.ToList())
			{
				if (routine.owner.gameObject.activeSelf && routine.frame < FrameCount && routine.due <= Time.now + Epsilon)
				{
					routine.Step();
				}
			}
			foreach (Rigidbody body in bodies)
			{
				body.Step(Time.deltaTime);
			}
			Input.down.Clear();
			Input.up.Clear();
			Input.mouseDown = Input.mouseUp = false;
			Time.now += Time.deltaTime;
			if (PendingLevel.HasValue)
			{
				Load(PendingLevel.Value);
			}
		}
	}

	internal class Invocation
	{
		internal MonoBehaviour owner;

		internal string method;

		internal double due;

		/// <summary>Negative for a single call.</summary>
		internal float repeatRate;
	}

	/// <summary>A running coroutine: it waits for a WaitForSeconds, or one frame for anything else yielded.</summary>
	internal class Coroutine
	{
		internal MonoBehaviour owner;

		internal IEnumerator routine;

		internal double due;

		internal int frame;

		internal void Step()
		{
			frame = Engine.FrameCount;
			if (!routine.MoveNext())
			{
				Engine.Coroutines.Remove(this);
				return;
			}
			due = routine.Current is WaitForSeconds wait ? Time.now + wait.seconds : Time.now;
		}
	}

	public class Object
	{
		public string name { get; set; }

		/// <summary>Clones a GameObject, or the GameObject of a component, into the scene.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.components.Clear();
			foreach (Component component in source.components)
			{
				clone.components.Add(component.CloneTo(clone));
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Objects.Add(clone);
			return original is GameObject ? (T)(Object)clone : (T)(Object)clone.components[source.components.IndexOf((Component)(Object)original)];
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
		}

		public bool activeSelf { get; private set; } = true;

		public Transform transform => (Transform)components[0];

		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>An active object of the scene with that name, or null.</summary>
		public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal virtual Component CloneTo(GameObject owner)
		{
			Component clone = (Component)MemberwiseClone();
			clone.gameObject = owner;
			return clone;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;

		/// <summary>Kept as set; rotation is derived from it.</summary>
		public Vector3 eulerAngles;

		/// <summary>No object has a parent here, so local and world angles are the same.</summary>
		public Vector3 localEulerAngles
		{
			get => eulerAngles;
			set => eulerAngles = value;
		}

		public Quaternion rotation
		{
			get => Quaternion.Euler(eulerAngles);
			set => eulerAngles = value.ToEuler();
		}

		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		internal override Component CloneTo(GameObject owner)
		{
			MonoBehaviour clone = (MonoBehaviour)base.CloneTo(owner);
			clone.started = false;
			return clone;
		}

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.Invokes.Add(new Invocation { owner = this, method = methodName, due = Time.now + time, repeatRate = repeatRate });

		public void CancelInvoke(string methodName) => Engine.Invokes.RemoveAll(i => i.owner == this && i.method == methodName);

		/// <summary>Starts a coroutine method by name and runs it to its first yield.</summary>
		public void StartCoroutine(string methodName)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = (IEnumerator)Engine.Call(this, methodName) };
			Engine.Coroutines.Add(coroutine);
			coroutine.Step();
		}

		public static void print(object message) => Console.WriteLine(message);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		/// <summary>The forces and torques added this frame; torques turn nothing here.</summary>
		internal Vector3 force;

		internal Vector3 torque;

		public Quaternion rotation
		{
			get => transform.rotation;
			set => transform.rotation = value;
		}

		public void AddForce(float x, float y, float z) => force += new Vector3(x, y, z);

		public void AddRelativeForce(float x, float y, float z) => force += rotation * new Vector3(x, y, z);

		public void AddRelativeTorque(float x, float y, float z) => torque += new Vector3(x, y, z);

		/// <summary>Moves the body by this frame's forces, with a mass of 1.</summary>
		internal void Step(float seconds)
		{
			velocity += force * seconds;
			transform.position += velocity * seconds;
		}
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
	}

	public class AudioClip : Object
	{
	}

	public class Texture2D : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"{gameObject.name} plays {clip?.name} at {volumeScale}");
	}

	public class Animator : Component
	{
		internal readonly Dictionary<string, bool> values = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => values[name] = value;
	}

	/// <summary>Unused by the scripts; the alias in planeControl and TargetNPC needs the name.</summary>
	public class Random
	{
	}

	public enum KeyCode
	{
		Escape,
		LeftControl,
		Space,
		LeftAlt,
		M
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

		internal static bool mouseDown;

		internal static bool mouseUp;

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		public static bool GetKey(KeyCode key) => held.Contains(key);

		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

		/// <summary>In screen pixels, from the bottom left.</summary>
		public static Vector3 mousePosition { get; internal set; }

		public static Vector3 acceleration { get; internal set; }
	}

	public static class Time
	{
		internal static double now;

		public static float time => (float)now;

		public static float deltaTime { get; internal set; }

		public static float timeScale { get; set; } = 1f;
	}

	public static class Screen
	{
		public static int width => 1280;

		public static int height => 720;

		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	/// <summary>Kept for the run only.</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;

		public static int GetInt(string key) => GetInt(key, 0);

		public static void SetInt(string key, int value) => values[key] = value;

		public static string GetString(string key) => values.TryGetValue(key, out object value) && value is string text ? text : string.Empty;

		public static void SetString(string key, string value) => values[key] = value;
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public static class GUI
	{
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		/// <summary>Nothing is drawn; the matrix of the last draw is kept.</summary>
		internal static Matrix4x4 drawnWith;

		public static void DrawTexture(Rect position, Texture2D image) => drawnWith = matrix;
	}

	public static class GUIUtility
	{
		/// <summary>Turns GUI.matrix by angle degrees about pivot, in GUI space (y down).</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			float cos = MathF.Cos(angle * MathF.PI / 180f), sin = MathF.Sin(angle * MathF.PI / 180f);
			Matrix4x4 turn = new Matrix4x4
			{
				m = new float[] { cos, -sin, 0, pivot.x - cos * pivot.x + sin * pivot.y, sin, cos, 0, pivot.y - sin * pivot.x - cos * pivot.y, 0, 0, 1, 0, 0, 0, 0, 1 }
			};
			GUI.matrix = turn * GUI.matrix;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>The scene changes at the end of the frame.</summary>
		public static void LoadLevel(int index) => Engine.PendingLevel = index;

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.Quit = true;
		}

		public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);
	}

	/// <summary>
	/// Downloads its URL with HttpClient, honouring http_proxy; the download is done when the
	/// constructor returns, so a coroutine that yields it goes on in the next frame.
	/// </summary>
	public class WWW
	{
		public WWW(string url)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			using HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy), Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy) });
			try
			{
				using HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
				error = response.IsSuccessStatusCode ? null : $"{(int)response.StatusCode} {response.ReasonPhrase}";
			}
			catch (Exception failure)
			{
				error = failure.Message;
			}
		}

		public string error { get; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}
