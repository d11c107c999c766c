using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays a scene through the example, as a player types its commands.
public sealed class Play
{
	public readonly StringWriter Output = new StringWriter();
	readonly Game game;

	public Play(string scene)
	{
		game = new Game(Output);
		UnityEngine.Random.seed = 7;
		Host.Load(scene);
		Host.Frame();
	}

	public void Do(params string[] commands)
	{
		foreach (string command in commands)
			game.Command(command);
	}

	// Runs frames until the condition holds, for at most that many seconds of play.
	public void Until(Func<bool> condition, float seconds)
	{
		for (int frames = (int)(seconds / Time.deltaTime); !condition(); frames--)
		{
			Assert.True(frames > 0, "not within " + seconds + " s");
			Host.Frame();
		}
	}

	// Moves the pointer until the gun's line from its launcher runs through the target.
	public void Aim(Vector3 target)
	{
		Transform gun = Find("sulfateuse").transform;
		Vector3 pointer = Input.mousePosition;
		for (int i = 0; i < 8; i++)
		{
			pointer += Pixel(target - Get<MainScript>(gun.gameObject).posLauncher.position) - Pixel(gun.TransformDirection(Vector3.up));
			Do(FormattableString.Invariant($"mouse {pointer.x} {pointer.y}"));
		}
	}

	// Where a line along the direction from the camera's point crosses the screen.
	static Vector3 Pixel(Vector3 direction)
	{
		Quaternion r = Find("laCamera").transform.rotation;
		Vector3 local = new Quaternion(-r.x, -r.y, -r.z, r.w) * direction;
		float tan = (float)Math.Tan(Math.PI / 6);
		return new Vector3((local.x / local.z / tan * 0.75f + 1) * 400, (local.y / local.z / tan + 1) * 300, 0);
	}

	public static GameObject Find(string name) => GameObject.Find(name);

	public static T Get<T>(string name) where T : Component => (T)Find(name).GetComponent(typeof(T));

	public static T Get<T>(GameObject o) where T : Component => (T)o.GetComponentInChildren(typeof(T));

	public static GameObject[] All(string name) => Host.Objects.Where(o => o.name == name && o.active).ToArray();

	public static bool Gone(GameObject o) => !Host.Objects.Contains(o);

	public static string Text(string name) => Get<GUIText>(name).text;

	public static string Clip(GameObject o) => Host.Clip(Get<Animation>(o));
}

// A score server stand-in on a free port, where the scenes built from now on send their scores.
public sealed class Scores : IDisposable
{
	public readonly string Url;
	readonly ScoreServer server;

	public Scores(int port = 0)
	{
		Url = "http://127.0.0.1:" + (port == 0 ? FreePort() : port) + "/";
		server = new ScoreServer(new Uri(Url).Port);
		Environment.SetEnvironmentVariable("SCORE_URL", Url);
	}

	public static int FreePort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	public void Post(string pseudo, int score)
	{
		using (var client = new WebClient())
			client.UploadValues(Url, new NameValueCollection { { "pseudo", pseudo }, { "score", score.ToString() } });
	}

	public string List()
	{
		using (var client = new WebClient())
			return client.DownloadString(Url);
	}

	public void Dispose() => server.Stop();
}
