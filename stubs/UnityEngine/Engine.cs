// Stand-in for the Unity host, the part of the engine that runs the game: the frame loop, input, GUI
// events, collisions, scene loading by name, and a record of what a person would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public float resumeAt;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static int frame;

		internal static string pendingScene;
		internal static string click;
		internal static int slideOrder;
		internal static float slideValue;
		internal static int sliders;

		/// <summary>The scene built last, and the last one the game asked for.</summary>
		public static string scene { get; private set; }
		public static string sceneRequested { get; internal set; }

		/// <summary>Each PlayOneShot, URL opened and quit, in order.</summary>
		public static readonly List<(AudioSource source, AudioClip clip, float volume)> sounds = new List<(AudioSource, AudioClip, float)>();
		public static readonly List<string> urls = new List<string>();
		public static bool quit { get; internal set; }

		/// <summary>The texts of the GUI controls drawn in the last frame.</summary>
		public static readonly List<string> controls = new List<string>();
		/// <summary>The screen rects of the GUI areas begun in the last frame.</summary>
		public static readonly List<Rect> areas = new List<Rect>();

		static Engine()
		{
			Reset();
		}

		/// <summary>
		/// Clears objects, scene builders, time, input, PlayerPrefs, ads and records; the screen is
		/// 480x320 and the language English.
		/// </summary>
		public static void Reset()
		{
			Unload();
			builders.Clear();
			sounds.Clear();
			urls.Clear();
			controls.Clear();
			areas.Clear();
			PlayerPrefs.values.Clear();
			frame = 0;
			scene = sceneRequested = pendingScene = null;
			quit = false;
			EndInput();
			Time.time = Time.deltaTime = 0;
			Input.acceleration = Vector3.zero;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Screen.width = 480;
			Screen.height = 320;
			Application.systemLanguage = SystemLanguage.English;
			GUI.changed = false;
			StartApp.StartAppWrapper.adReady = false;
			StartApp.StartAppWrapper.adsShown = 0;
		}

		public static void Register(string sceneName, Action build)
		{
			builders[sceneName] = build;
		}

		/// <summary>
		/// Destroys every object and builds the named scene; a name with no builder only logs.
		/// </summary>
		public static void Load(string sceneName)
		{
			Action build;
			if (!builders.TryGetValue(sceneName, out build))
			{
				Debug.LogError("Scene \"" + sceneName + "\" is not in the build.");
				return;
			}
			Unload();
			scene = sceneName;
			build();
		}

		/// <summary>OnDestroy on the behaviours of objects that have been active, then drops them all.</summary>
		static void Unload()
		{
			foreach (GameObject o in objects.ToArray())
				foreach (Component component in o.components.ToArray())
					if (component is MonoBehaviour && ((MonoBehaviour)component).awoken)
						Call(component, "OnDestroy");
			objects.Clear();
			routines.Clear();
		}

		/// <summary>Input handed to the next frame only.</summary>
		public static void KeyUp(KeyCode key) { Input.keyUp = key; }
		public static void Click(string text) { click = text; }
		public static void Slide(int order, float value) { slideOrder = order; slideValue = value; }

		/// <summary>
		/// One frame, as Unity runs it: time moves on, then Awake, Start, Update, coroutines,
		/// LateUpdate and OnGUI on the active objects' behaviours; a scene asked for loads at the end.
		/// </summary>
		public static void Frame(float deltaTime = 0.02f, params Touch[] touches)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.touches = touches;

			foreach (MonoBehaviour script in Scripts())
				if (!script.awoken)
				{
					script.awoken = true;
					Call(script, "Awake");
				}
			foreach (MonoBehaviour script in Scripts())
				if (script.awoken && !script.started && script.enabled)
				{
					script.started = true;
					Call(script, "Start");
				}
			Run("Update");
			foreach (Routine routine in routines.ToArray())
				if (!routine.owner.gameObject.activeSelf || (routine.frame < frame && Time.time >= routine.resumeAt && !Step(routine)))
					routines.Remove(routine);
			Run("LateUpdate");
			controls.Clear();
			areas.Clear();
			Run("OnGUI");

			EndInput();
			if (pendingScene != null)
			{
				string next = pendingScene;
				pendingScene = null;
				Load(next);
			}
		}

		/// <summary>
		/// OnCollisionEnter on every behaviour of each object, naming the other; nothing when either is
		/// inactive.
		/// </summary>
		public static void Collide(GameObject a, GameObject b)
		{
			if (!a.activeSelf || !b.activeSelf)
				return;
			foreach (Component component in a.components.ToArray())
				Call(component, "OnCollisionEnter", new Collision { gameObject = b });
			foreach (Component component in b.components.ToArray())
				Call(component, "OnCollisionEnter", new Collision { gameObject = a });
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine routine = new Routine { owner = owner, steps = steps };
			if (Step(routine))
				routines.Add(routine);
		}

		/// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
		static bool Step(Routine routine)
		{
			if (!routine.steps.MoveNext())
				return false;
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.frame = frame;
			routine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
			return true;
		}

		static void EndInput()
		{
			Input.touches = new Touch[0];
			Input.keyUp = null;
			click = null;
			slideOrder = -1;
		}

		static IEnumerable<MonoBehaviour> Scripts()
		{
			foreach (GameObject o in objects.ToArray())
				foreach (Component component in o.components.ToArray())
					if (component is MonoBehaviour && o.activeSelf)
						yield return (MonoBehaviour)component;
		}

		static void Run(string method)
		{
			foreach (MonoBehaviour script in Scripts())
				if (script.started && script.enabled)
				{
					GUI.changed = false;
					sliders = 0;
					Call(script, method);
				}
		}

		/// <summary>Calls a private message method by name, as Unity does, when the script has it.</summary>
		static void Call(Component target, string method, params object[] args)
		{
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
				info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
