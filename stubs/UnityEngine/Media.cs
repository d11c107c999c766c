// Stand-in for the Unity engine's GUI, assets, sound, animation, gizmos and web requests. Nothing
// is drawn or heard: what the scripts draw and play is kept for the host to show. Web requests
// are real HTTP.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
	}

	public class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// The width and height are ignored here, whereas in Unity they set the new texture's size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class GUISkin : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float minVolume { get; set; }
		public float maxVolume { get; set; } = 1;
		public float rolloffFactor { get; set; } = 1;
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }

		// The clip last asked for, by Play or PlayOneShot.
		internal AudioClip heard;

		public void Play()
		{
			isPlaying = clip != null;
			heard = clip;
		}

		public void Stop() => isPlaying = false;

		public void PlayOneShot(AudioClip clip) => heard = clip;
	}

	public class AnimationState
	{
		public float speed { get; set; } = 1;
	}

	public class Animation : Behaviour
	{
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal string clip;
		public bool isPlaying { get; private set; }

		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : null;

		public void CrossFade(string animation)
		{
			if (!states.ContainsKey(animation))
				return;
			clip = animation;
			isPlaying = true;
		}

		public bool Play() => isPlaying = clip != null;

		public void Stop() => isPlaying = false;

		internal override void Copied() =>
			states = states.ToDictionary(s => s.Key, s => new AnimationState { speed = s.Value.speed });
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public static class GUI
	{
		public static GUISkin skin { get; set; }

		public static void DrawTexture(Rect position, Texture image) => Host.gui.Add("texture " + image?.name + " " + position);

		// Applies what was typed since the last call: characters appended, '\b' removes the last one.
		public static string TextField(Rect position, string text, int maxLength)
		{
			var field = new StringBuilder(text);
			foreach (char c in Host.typed)
			{
				if (c != '\b')
					field.Append(c);
				else if (field.Length > 0)
					field.Length--;
			}
			Host.typed = "";
			text = field.ToString();
			if (text.Length > maxLength)
				text = text.Substring(0, maxLength);
			Host.gui.Add("field " + position + " " + text);
			return text;
		}
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		/// <summary>
		/// The position comes back unchanged here, whereas Unity returns the scrolled position.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
		public static void EndScrollView() { }
		public static void Label(string text, params GUILayoutOption[] options) => Host.gui.Add("label " + text);
		public static GUILayoutOption Width(float width) => new GUILayoutOption();
		public static GUILayoutOption Height(float height) => new GUILayoutOption();
	}

	public static class Gizmos
	{
		public static void DrawSphere(Vector3 center, float radius) => Host.gizmos.Add("sphere " + center + " radius " + radius);
	}

	public sealed class WWWForm
	{
		internal readonly NameValueCollection fields = new NameValueCollection();

		public void AddField(string fieldName, string value) => fields.Add(fieldName, value);

		public void AddField(string fieldName, int i) => fields.Add(fieldName, i.ToString());
	}

	// A GET, or a POST of the form's fields, run in the background.
	public sealed class WWW
	{
		internal readonly Task<string> request;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			request = Task.Run(() =>
			{
				using (var client = new WebClient())
					return form == null ? client.DownloadString(url) : Encoding.UTF8.GetString(client.UploadValues(url, form.fields));
			});
		}

		public bool isDone => request.IsCompleted;

		public string data => isDone && !request.IsFaulted ? request.Result : "";

		public string error => isDone && request.IsFaulted ? request.Exception.GetBaseException().Message : null;

		/// <summary>
		/// This does nothing here, whereas in Unity Dispose frees the request.
		/// </summary>
		public void Dispose() { }
	}
}
