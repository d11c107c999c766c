// Stand-in for the Unity player's loop: the part of the engine that only the host calls (build a
// level, run a frame, set the input, hear which level is asked for), and the frame itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives the scene's objects one frame per Frame call. Load has the host build a level and
	/// wakes its objects. Each Frame then starts new behaviours, sends Update and FixedUpdate,
	/// steps physics, runs invokes that are due and coroutines, and sends OnGUI. At the end of the
	/// frame it drops destroyed objects and loads any level asked for. All of this state is static
	/// and shared by every call.
	/// </summary>
	public static class Host
	{
		internal sealed class Call
		{
			internal readonly MonoBehaviour target;
			internal readonly string method;
			internal readonly float due;

			internal Call(MonoBehaviour target, string method, float due) { this.target = target; this.method = method; this.due = due; }
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Call> invokes = new List<Call>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> messages = new Dictionary<Tuple<Type, string>, MethodInfo>();
		internal static bool building;
		internal static string levelAsked, typed = "";
		static int frame;

		// Where Debug.Log and print write.
		public static TextWriter Out = Console.Out;

		// Builds the level of that name; the host sets it.
		public static Action<string> Build = name => { };

		public static string level { get; private set; }

		// What the last OnGUI pass drew, and the spheres of the last gizmo pass.
		public static readonly List<string> gui = new List<string>(), gizmos = new List<string>();

		public static IEnumerable<GameObject> Objects => objects.Where(o => !o.prefab);

		// Empties the scene and has the host build the level; the objects then wake.
		public static void Load(string name)
		{
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			Physics.Reset();
			level = name;
			levelAsked = null;
			building = true;
			try { Build(name); }
			finally { building = false; }
			foreach (GameObject o in Live())
				foreach (Component c in o.components.ToList())
					Wake(c);
		}

		// Takes an object built by the host, with its children, out of the scene: it gets no
		// message and is not found, but its copies join the scene.
		public static void Prefab(GameObject original)
		{
			original.prefab = true;
			foreach (Transform child in original.transform.children)
				Prefab(child.gameObject);
		}

		public static void AddClips(Animation animation, params string[] clips)
		{
			foreach (string clip in clips)
				animation.states[clip] = new AnimationState();
			animation.clip = animation.clip ?? clips.FirstOrDefault();
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void Mouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

		// The next frame sees these; they last that one frame.
		public static void Press() => Input.buttonDown = true;
		public static void Release() => Input.buttonUp = true;
		public static void Key(string name) => Input.keyDown = name;
		public static void Type(string text) => typed += text;

		public static string Clip(Animation animation) => animation.isPlaying ? animation.clip : null;
		public static string Sound(AudioSource source) => source.isPlaying ? source.clip?.name : source.heard?.name;

		public static void DrawGizmos()
		{
			gizmos.Clear();
			foreach (GameObject o in Live())
				Send(o, "OnDrawGizmos");
		}

		public static void Frame()
		{
			frame++;
			Time.time += Time.deltaTime;
			foreach (Component c in Behaviours())
			{
				Wake(c);
				if (c is Behaviour b && b.enabled && !c.started)
				{
					c.started = true;
					Send(c, "Start");
				}
			}
			Each("Update");
			// FixedUpdate comes exactly once a frame, after Update, whereas Unity runs it at its
			// fixed timestep, zero or more times a frame and before Update.
			Each("FixedUpdate");
			Physics.Step();
			foreach (Call call in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(call);
				if (!call.target.gameObject.destroyed)
					Send(call.target, call.method);
			}
			StepCoroutines();
			gui.Clear();
			Each("OnGUI");
			foreach (GameObject gone in objects.Where(o => o.destroyed).ToList())
			{
				objects.Remove(gone);
				gone.transform.parent?.children.Remove(gone.transform);
			}
			invokes.RemoveAll(i => i.target.gameObject.destroyed);
			coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
			Input.buttonDown = Input.buttonUp = false;
			Input.keyDown = null;
			if (levelAsked != null)
				Load(levelAsked);
		}

		internal static IEnumerable<GameObject> Live() => objects.Where(o => !o.prefab && o.activeInHierarchy);

		static List<Component> Behaviours() => Live().SelectMany(o => o.components).ToList();

		static void Each(string message)
		{
			foreach (Component c in Behaviours())
				if (c.started && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
					Send(c, message);
		}

		internal static void Wake(Component c)
		{
			if (c.awoken)
				return;
			c.awoken = true;
			Send(c, "Awake");
		}

		internal static void Send(GameObject target, string message, params object[] args)
		{
			foreach (Component c in target.components.ToList())
				Send(c, message, args);
		}

		static void Send(Component target, string message, params object[] args)
		{
			var key = Tuple.Create(target.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method))
				messages[key] = method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Out.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + target.GetType().Name + "." + message + ")");
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var coroutine = new Coroutine(owner, routine);
			if (Step(coroutine))
				coroutines.Add(coroutine);
			return coroutine;
		}

		static bool Step(Coroutine coroutine)
		{
			coroutine.resumeFrame = frame + 1;
			try
			{
				return coroutine.routine.MoveNext();
			}
			catch (Exception e)
			{
				Out.WriteLine(e.GetType().Name + ": " + e.Message);
				return false;
			}
		}

		// A coroutine resumes a frame after it yields, or once the request that it yields is done.
		// While a request runs, each frame lasts up to its real 20 ms.
		static void StepCoroutines()
		{
			foreach (Coroutine coroutine in coroutines.Where(c => c.resumeFrame <= frame).ToList())
			{
				if (coroutine.routine.Current is WWW www && !www.isDone)
				{
					((IAsyncResult)www.request).AsyncWaitHandle.WaitOne(20);
					if (!www.isDone)
						continue;
				}
				if (!Step(coroutine))
					coroutines.Remove(coroutine);
			}
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, copies);
			foreach (var pair in copies)
				if (pair.Key is Component from && !(from is Transform))
				{
					// Every instance field is copied, private ones included, whereas Unity's
					// Instantiate copies only serialized fields.
					for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
						foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							field.SetValue(pair.Value, CopyOf(field.GetValue(from), copies));
					((Component)pair.Value).Copied();
				}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Object o in copies.Keys.ToList())
				if (copies[o] is GameObject made && made.activeInHierarchy)
					foreach (Component c in made.components.ToList())
						Wake(c);
			return copies[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(source.name) { selfActive = source.selfActive };
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
				copies[c] = copy.Attach(c.GetType());
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, copy.transform, copies);
			return copy;
		}

		// References inside the copied hierarchy point at the copies; arrays are copied.
		static object CopyOf(object value, Dictionary<Object, Object> copies)
		{
			if (value is Object o && copies.TryGetValue(o, out Object copy))
				return copy;
			if (value is Array array)
			{
				var copied = (Array)array.Clone();
				for (int i = 0; i < copied.Length; i++)
					copied.SetValue(CopyOf(copied.GetValue(i), copies), i);
				return copied;
			}
			return value;
		}
	}
}
