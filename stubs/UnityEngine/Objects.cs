// Stand-in for the Unity engine's object model: objects, components, transforms, behaviours,
// and the engine's clock, input, screen, level loading and log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Host.Instantiate(original, position, rotation);

		/// <summary>
		/// Only a GameObject and its children are marked; a component passed in stays attached
		/// here, whereas Unity removes it.
		/// </summary>
		public static void Destroy(Object obj)
		{
			(obj as GameObject)?.MarkDestroyed();
		}

		public override string ToString() => name;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true, prefab, destroyed;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(typeof(Transform));
			Host.objects.Add(this);
		}

		public Transform transform { get; }

		public bool active { get => selfActive; set => selfActive = value; }

		internal bool activeInHierarchy =>
			selfActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal Component Attach(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component AddComponent(Type componentType)
		{
			Component component = Attach(componentType);
			if (!Host.building && !prefab && activeInHierarchy)
				Host.Wake(component);
			return component;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public Component GetComponentInChildren(Type type) => InChildren(type).FirstOrDefault();

		public Component[] GetComponentsInChildren(Type type) => InChildren(type).ToArray();

		IEnumerable<Component> InChildren(Type type)
		{
			if (!activeInHierarchy)
				yield break;
			foreach (Component component in components.Where(type.IsInstanceOfType))
				yield return component;
			foreach (Transform child in transform.children.ToList())
				foreach (Component component in child.gameObject.InChildren(type))
					yield return component;
		}

		public static GameObject Find(string name) => Host.Live().FirstOrDefault(o => o.name == name);

		internal void MarkDestroyed()
		{
			destroyed = true;
			foreach (Transform child in transform.children)
				child.gameObject.MarkDestroyed();
		}

		public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));
		public Collider collider => (Collider)GetComponent(typeof(Collider));
		public Camera camera => (Camera)GetComponent(typeof(Camera));
		public Animation animation => (Animation)GetComponent(typeof(Animation));
		public GUIText guiText => (GUIText)GetComponent(typeof(GUIText));
		public GUITexture guiTexture => (GUITexture)GetComponent(typeof(GUITexture));
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		// Called on a copy made by Instantiate, once the fields of the original are copied in.
		internal virtual void Copied() { }

		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;
		public Camera camera => gameObject.camera;
		public Animation animation => gameObject.animation;
		public GUIText guiText => gameObject.guiText;
		public GUITexture guiTexture => gameObject.guiTexture;
	}

	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		// A new parent keeps the child where it is in the world.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position);
		}

		// A written rotation is normalized.
		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value.Normalized() : parent.rotation.Inverse() * value.Normalized();
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public void Rotate(Vector3 eulerAngles) => localRotation = (localRotation * Quaternion.Euler(eulerAngles)).Normalized();

		public void Translate(Vector3 translation) => position += TransformDirection(translation);

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Call(this, methodName, Time.time + time));

		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

		public Coroutine StartCoroutine_Auto(IEnumerator routine) => Host.StartCoroutine(this, routine);

		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal int resumeFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so nothing is added here, whereas Unity adds the required component
		/// along with the script.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at 0.02 seconds a frame here, whereas in Unity it is the measured length of the
		/// last frame.
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	public static class Input
	{
		internal static bool buttonDown, buttonUp;
		internal static string keyDown;

		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// Only button 0 can read as pressed here, whereas Unity reports the other buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;
		public static bool GetKeyDown(string name) => keyDown == name;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 600;
		public static bool showCursor { get; set; } = true;
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Host.levelAsked = name;
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Out.WriteLine(message);
	}
}
