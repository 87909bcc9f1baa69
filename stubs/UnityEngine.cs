// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI), not the engine itself: only what the
// game's scripts, the iTween replacement and the example use. It runs scripts as the engine does
// (messages found by name, on fixed frames) and draws nothing. Engine.Run and Engine.Reset are its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		/// <summary>
		/// Prints at most two decimals and drops trailing zeros, where Unity prints a fixed number
		/// of decimals.
		/// </summary>
		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Time
	{
		/// <summary>Scaled: Engine.Step times timeScale, as are time and every delay.</summary>
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class HideInInspector : Attribute { }

	public class Sprite
	{
		public string name;
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var operation = new AsyncOperation { level = name };
			Engine.operations.Add(operation);
			return operation;
		}
	}

	/// <summary>A level load: its progress rises by a tenth each frame, then the level is loaded.</summary>
	public class AsyncOperation
	{
		internal string level;
		int frames;
		public float progress;
		public bool isDone;

		internal void Advance()
		{
			progress = Math.Min(1, ++frames / 10f);
			if (isDone = progress == 1) Application.loadedLevelName = level;
		}
	}

	public class GameObject
	{
		public string name;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>A RectTransform among the types takes the place of the Transform, as on a UI object.</summary>
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = Attach(Array.IndexOf(types, typeof(RectTransform)) < 0 ? new Transform() : new RectTransform());
			foreach (var type in types.Where(t => t != typeof(RectTransform))) AddComponent(type);
		}

		T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component AddComponent(Type type)
		{
			var component = Attach((Component)Activator.CreateInstance(type));
			if (component is MonoBehaviour script && activeInHierarchy) script.Enable();
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			// Only this object's own scripts get OnEnable or OnDisable here; in Unity, changing a
			// parent's active state also enables or disables the scripts on its active children.
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
			{
				if (value) script.Enable();
				else Engine.Send(script, "OnDisable");
			}
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A method name that no script has is passed over silently here, while Unity's
			// SendMessage by default logs an error when nothing receives the message.
			foreach (var script in components.OfType<MonoBehaviour>().ToList()) Engine.Send(script, methodName, value);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	/// <summary>Positions add up through the parents; their scale is left out.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		/// <summary>Keeps the world position, as the engine does.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var world = position;
				parentTransform = value;
				position = world;
			}
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		bool awoken;
		internal bool started;

		internal void Enable()
		{
			if (!awoken) Engine.Send(this, "Awake");
			awoken = true;
			// OnEnable is sent even when the script's enabled flag is false; Unity sends it only
			// to enabled behaviours.
			Engine.Send(this, "OnEnable");
		}

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		/// <summary>Runs the routine to its first yield now, then a step a frame.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) Engine.routines.Add((this, routine));
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>Stand-in only: the last trigger set.</summary>
		public string trigger;
		public void SetTrigger(string name) => trigger = name;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	/// <summary>The stand-in's own frame loop, for the example and the tests.</summary>
	public static class Engine
	{
		public const float Step = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour script, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(MonoBehaviour script, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();

		internal static void Send(object target, string methodName, object value = null)
		{
			var method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
		}

		/// <summary>Runs as many frames of Step as fit in the given seconds.</summary>
		public static void Run(float seconds)
		{
			for (int frame = (int)Math.Round(seconds / Step); frame > 0; frame--)
			{
				Time.deltaTime = Step * Time.timeScale;
				Time.time += Time.deltaTime;
				foreach (var script in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
				{
					if (!script.enabled || !script.gameObject.components.Contains(script)) continue;
					if (!script.started) Send(script, "Start");
					script.started = true;
					Send(script, "Update");
				}
				foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToList())
				{
					invokes.Remove(invoke);
					Send(invoke.script, invoke.method);
				}
				// Routines on inactive objects are only skipped here and go on once the object is
				// active again; Unity stops an object's coroutines when the object is deactivated.
				foreach (var running in routines.Where(r => r.script.gameObject.activeInHierarchy).ToList())
				{
					if (running.routine.Current is AsyncOperation { isDone: false }) continue;
					if (!running.routine.MoveNext()) routines.Remove(running);
				}
				foreach (var operation in operations.ToList())
				{
					operation.Advance();
					if (operation.isDone) operations.Remove(operation);
				}
			}
		}

		/// <summary>Clears the scene and the clock.</summary>
		public static void Reset()
		{
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			operations.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Application.loadedLevelName = null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);

		/// <summary>Held within 0..1.</summary>
		public float fillAmount
		{
			get => fill;
			set => fill = Math.Clamp(value, 0, 1);
		}
	}

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
	}
}
