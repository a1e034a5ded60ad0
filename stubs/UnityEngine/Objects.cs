// A stand-in for the Unity engine: its objects and components, with only the members that the
// game's scripts and a host that builds and drives a level call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// The object goes at the end of the first frame on which its time is due.
		public static void Destroy (Object obj, float t = 0) => Engine.destroyQueue.Add((obj, Engine.time + t));

		// Copies a GameObject, such as a prefab, and its components into the scene.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// The cast accepts only a GameObject, unlike Unity, which also copies a component
			// passed alone together with its object and returns the copied component.
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			foreach (var component in source.components.Where(c => !(c is Transform)))
				copy.Attach((Component)component.MemberwiseClone());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) => ReferenceEquals(a, b) || (Gone(a) && Gone(b));
		public static bool operator != (Object a, Object b) => !(a == b);
		static bool Gone (Object o) => ReferenceEquals(o, null) || o.destroyed;
		public override bool Equals (object o) => base.Equals(o);
		public override int GetHashCode () => base.GetHashCode();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		readonly bool inScene;

		public GameObject (string name) : this(name, true) {}

		GameObject (string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			if (inScene) Engine.scene.Add(this);
			transform = (Transform)Attach(new Transform());
		}

		// Stand-in only: a prefab, kept out of the scene until Instantiate copies it in.
		public static GameObject CreatePrefab (string name) => new GameObject(name, false);

		public T AddComponent<T> () where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent (Type type)
		{
			foreach (RequireComponentAttribute required in type.GetCustomAttributes(typeof(RequireComponentAttribute), true))
				if (GetComponent(required.type) == null) AddComponent(required.type);
			return Attach((Component)Activator.CreateInstance(type));
		}

		internal Component Attach (Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (inScene && component is MonoBehaviour behaviour) Engine.added.Add(behaviour);
			return component;
		}

		public Component GetComponent (Type type) => components.Find(type.IsInstanceOfType);
		public Component[] GetComponents (Type type) => components.Where(type.IsInstanceOfType).ToArray();
		public static GameObject Find (string name) => Engine.scene.Find(o => o.name == name);
		public GUITexture guiTexture => (GUITexture)GetComponent(typeof(GUITexture));
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Component GetComponent (Type type) => gameObject.GetComponent(type);

		// Calls the method on every script of the object, as a coroutine where it is one.
		public void SendMessage (string methodName)
		{
			foreach (var behaviour in gameObject.GetComponents(typeof(MonoBehaviour)))
				((MonoBehaviour)behaviour).Call(methodName);
		}

		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
		public Animation animation => (Animation)GetComponent(typeof(Animation));
		public Light light => (Light)GetComponent(typeof(Light));
		public GUIText guiText => (GUIText)GetComponent(typeof(GUIText));
		public GUITexture guiTexture => (GUITexture)GetComponent(typeof(GUITexture));
		public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Returns nothing here, unlike Unity, which hands back a Coroutine; the routine runs at
		/// once up to its first yield.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) => Engine.Resume(new Engine.Coroutine { owner = this, routine = routine });

		// A message is found by name, public or not; one that returns an IEnumerator runs as a coroutine.
		internal void Call (string message, params object[] args)
		{
			var method = GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method != null && method.GetParameters().Length == args.Length && method.Invoke(this, args) is IEnumerator routine)
				StartCoroutine(routine);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponentAttribute : Attribute
	{
		public readonly Type type;
		public RequireComponentAttribute (Type type) { this.type = type; }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformDirection (Vector3 direction) => rotation * direction;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	// A sphere around its object's position.
	public class Collider : Component
	{
		/// <summary>
		/// Every collider gets a radius and is read as a sphere, whereas Unity's Collider base has
		/// none and only SphereCollider does.
		/// </summary>
		public float radius = 0.5f;
		public bool isTrigger;
		internal readonly HashSet<Collider> inside = new HashSet<Collider>();
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.scene.Where(o => o.tag == "MainCamera")
			.Select(o => o.GetComponent(typeof(Camera)) as Camera).FirstOrDefault(c => c != null && c.enabled);
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Renderer : Component
	{
		Material own;
		public Material material => own ??= new Material();

		// True while the object lies in front of the main camera.
		public bool isVisible => Camera.main is Camera view &&
			N.Vector3.Dot(transform.position - view.transform.position, view.transform.forward) > 0;
	}

	public class MeshRenderer : Renderer {}

	public class Material
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetColor (string name, Color color) => values[name] = color;
		public Color GetColor (string name) => Get(name, new Color(0, 0, 0, 0));
		public void SetTextureOffset (string name, Vector2 offset) => values[name + " offset"] = offset;
		public Vector2 GetTextureOffset (string name) => Get(name + " offset", new Vector2(0, 0));
		public void SetTextureScale (string name, Vector2 scale) => values[name + " scale"] = scale;
		public Vector2 GetTextureScale (string name) => Get(name + " scale", new Vector2(1, 1));
		T Get<T> (string key, T unset) => values.TryGetValue(key, out var value) ? (T)value : unset;
		public override string ToString () => string.Join(", ", values.Select(v => $"{v.Key} {v.Value}"));
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>
		/// An unknown name creates a state here, with speed 1, layer 0 and weight 1, where Unity
		/// gives null.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out var state) ? state : states[name] = new AnimationState();

		// Stops what plays on the same layer, as Unity's default play mode does.
		public void Play (string name)
		{
			var state = this[name];
			foreach (var other in states.Values.Where(s => s.layer == state.layer)) other.playing = false;
			state.playing = true;
		}

		public bool IsPlaying (string name) => this[name].playing;
		public override string ToString () => string.Join("; ", states.Select(s => s.Key + ": " + s.Value));
	}

	public class AnimationState
	{
		public float speed = 1;
		public int layer;
		public float weight = 1;
		internal bool playing;
		public override string ToString () => $"speed {speed}, layer {layer}, weight {weight}{(playing ? ", playing" : "")}";
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour
	{
		public float minDistance = 1;
		// Stand-in only: the clips played, in order.
		public readonly List<AudioClip> played = new List<AudioClip>();
		/// <summary>
		/// Only the clip is recorded and volumeScale is ignored, while Unity scales the clip's
		/// volume by it.
		/// </summary>
		public void PlayOneShot (AudioClip clip, float volumeScale = 1) => played.Add(clip);
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}
}
