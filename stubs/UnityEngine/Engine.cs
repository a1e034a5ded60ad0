// A stand-in for the Unity engine: the frame loop and the engine's static services. GUI and sound
// are recorded, not drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	// Stand-in only: what a host calls to start a fresh scene and run it.
	public static class Engine
	{
		public const float frameLength = 1 / 50f;
		public static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<MonoBehaviour> added = new List<MonoBehaviour>();
		internal static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static double time;
		static int frame;

		internal class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public double until;
			public int frame;
		}

		public static void NewScene ()
		{
			scene.Clear(); added.Clear(); destroyQueue.Clear(); coroutines.Clear(); GUI.drawn.Clear();
			// Two empty frames of input leave no key down or up.
			Input.held.Clear(); Input.axes.Clear(); Input.NextFrame(); Input.NextFrame();
			time = 0; Time.timeScale = 1; AudioListener.volume = 1; Application.loadedLevel = -1;
			Screen.showCursor = true; Screen.lockCursor = false;
		}

		// Runs the scene for that many seconds of frames, each frameLength long.
		public static void Run (float seconds)
		{
			for (int n = (int)Math.Round(seconds / frameLength); n > 0; n--) Step();
		}

		static void Step ()
		{
			frame++;
			Input.NextFrame();
			var awaking = added.ToArray();
			added.Clear();
			foreach (var behaviour in awaking.Where(b => !b.destroyed)) behaviour.Call("Awake");
			foreach (var behaviour in Behaviours().Where(b => !b.started && b.enabled)) Begin(behaviour);
			Time.deltaTime = frameLength * Time.timeScale;
			// Rounded, so that whole frames add up to exact times.
			time = Math.Round(time + Time.deltaTime, 6);
			if (Time.timeScale > 0)
			{
				Send("FixedUpdate");
				Physics();
			}
			Send("Update");
			foreach (var coroutine in coroutines.ToArray())
				if (coroutine.owner.destroyed) coroutines.Remove(coroutine);
				else if (coroutine.frame < frame && time >= coroutine.until - 1e-6) Resume(coroutine);
			Send("LateUpdate");
			GUI.drawn.Clear();
			Send("OnGUI");
			foreach (var due in destroyQueue.Where(d => time >= d.due - 1e-6).ToArray())
			{
				destroyQueue.Remove(due);
				Remove(due.obj);
			}
		}

		internal static void Resume (Coroutine coroutine)
		{
			coroutine.frame = frame;
			if (!coroutine.routine.MoveNext())
			{
				coroutines.Remove(coroutine);
				return;
			}
			coroutine.until = coroutine.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
			if (!coroutines.Contains(coroutine)) coroutines.Add(coroutine);
		}

		// The scripts that have woken, on the objects in the scene now.
		static MonoBehaviour[] Behaviours () => scene.ToArray()
			.SelectMany(o => o.GetComponents(typeof(MonoBehaviour))).Cast<MonoBehaviour>()
			.Where(b => !added.Contains(b)).ToArray();

		// A script enabled since the frame began starts before its first message.
		static void Send (string message)
		{
			foreach (var behaviour in Behaviours().Where(b => b.enabled && !b.destroyed))
			{
				if (!behaviour.started) Begin(behaviour);
				behaviour.Call(message);
			}
		}

		static void Begin (MonoBehaviour behaviour)
		{
			behaviour.started = true;
			behaviour.Call("Start");
		}

		// Each rigidbody moves by its velocity; each trigger that a rigidbody's collider overlaps
		// hears of it, with OnTriggerEnter on the first step inside.
		static void Physics ()
		{
			var bodies = scene.Select(o => o.GetComponent(typeof(Rigidbody))).Where(r => r != null).Cast<Rigidbody>().ToArray();
			foreach (var body in bodies) body.transform.position += body.velocity * Time.deltaTime;
			var triggers = scene.Select(o => o.GetComponent(typeof(Collider)) as Collider).Where(c => c != null && c.isTrigger).ToArray();
			var bodyColliders = bodies.Select(b => b.GetComponent(typeof(Collider)) as Collider).Where(c => c != null).ToArray();
			foreach (var trigger in triggers)
				foreach (var other in bodyColliders.Where(c => c != trigger))
				{
					if (Vector3.Distance(trigger.transform.position, other.transform.position) >= trigger.radius + other.radius)
					{
						trigger.inside.Remove(other);
						continue;
					}
					bool entering = trigger.inside.Add(other);
					foreach (MonoBehaviour behaviour in trigger.gameObject.GetComponents(typeof(MonoBehaviour)))
					{
						if (entering) behaviour.Call("OnTriggerEnter", other);
						behaviour.Call("OnTriggerStay", other);
					}
				}
		}

		internal static void Remove (Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject gone)
			{
				scene.Remove(gone);
				foreach (var component in gone.components) component.destroyed = true;
			}
			else if (obj is Component component) component.gameObject.components.Remove(component);
		}
	}

	public static class Time
	{
		public static float time => (float)Engine.time;
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Input
	{
		// Stand-in only: set by the host. The keys and buttons held, by the names the scripts use,
		// and each axis's value.
		public static readonly HashSet<string> held = new HashSet<string>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		static HashSet<string> now = new HashSet<string>(), last = new HashSet<string>();

		internal static void NextFrame ()
		{
			last = now;
			now = new HashSet<string>(held);
		}

		public static bool GetKey (string name) => now.Contains(name);
		public static bool GetKey (KeyCode key) => GetKey(Regex.Replace(key.ToString(), "(?<=[a-z])(?=[A-Z])", " ").ToLower());
		public static bool GetKeyDown (string name) => now.Contains(name) && !last.Contains(name);
		public static bool GetButtonUp (string name) => last.Contains(name) && !now.Contains(name);
		public static float GetAxis (string name) => axes.TryGetValue(name, out var value) ? value : 0;
	}

	public static class GUI
	{
		// Stand-in only: what OnGUI drew on the last frame, a texture or a button's text, with the
		// area of the screen that the open groups leave visible.
		public static readonly List<(object item, Rect area)> drawn = new List<(object, Rect)>();
		static readonly Stack<(Rect area, Rect visible)> groups = new Stack<(Rect, Rect)>();

		public static void BeginGroup (Rect position)
		{
			var area = Place(position);
			groups.Push((area, Visible(area)));
		}

		public static void EndGroup () => groups.Pop();

		public static void DrawTexture (Rect position, Texture2D image) => drawn.Add((image, Visible(Place(position))));

		// True when mouse 0 goes down on it; the mouse's y counts from the bottom of the screen.
		public static bool Button (Rect position, string text)
		{
			var area = Visible(Place(position));
			drawn.Add((text, area));
			return Input.GetKeyDown("mouse 0") && area.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		static Rect Place (Rect r) => groups.Count == 0 ? r : new Rect(groups.Peek().area.x + r.x, groups.Peek().area.y + r.y, r.width, r.height);

		static Rect Visible (Rect r)
		{
			var clip = groups.Count == 0 ? new Rect(0, 0, Screen.width, Screen.height) : groups.Peek().visible;
			float x = Math.Max(r.x, clip.x), y = Math.Max(r.y, clip.y);
			return new Rect(x, y, Math.Max(0, Math.Min(r.x + r.width, clip.x + clip.width) - x), Math.Max(0, Math.Min(r.y + r.height, clip.y + clip.height) - y));
		}
	}

	public static class Screen
	{
		public static bool showCursor = true, lockCursor;
		public static int width = 1024, height = 768;
	}

	public static class RenderSettings
	{
		public static Color ambientLight, fogColor;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static int loadedLevel = -1;

		// Every object of the scene goes; the level asked for is only recorded.
		public static void LoadLevel (int index)
		{
			foreach (var gone in Engine.scene.ToArray()) Engine.Remove(gone);
			loadedLevel = index;
		}
	}
}
