// The Unity player's part: builds the scene asked for, runs frames between the commands typed on
// standard input, and prints what the game shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public sealed class Game
{
	readonly TextWriter output;

	public Game(TextWriter output)
	{
		this.output = output;
		Host.Out = output;
		Host.SetScreen(800, 600);
		// Host.Build is given a delegate that prints "level" and the scene's name, then creates
		// that scene's objects through Scenes.Build.
		Host.Build = name =>
		{
			output.WriteLine("level " + name);
			Scenes.Build(name);
		};
	}

	public static void Main(string[] args)
	{
		var game = new Game(Console.Out);
		// The first argument names the starting scene; with no argument it is "splash".
		Host.Load(args.Length > 0 ? args[0] : "splash");
		string line;
		while ((line = Console.ReadLine()) != null)
			game.Command(line);
	}

	public void Command(string line)
	{
		// The line is split at the first space only, so "type hello world" keeps "hello world"
		// whole in rest; an empty line gives the word "" and an empty rest.
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "mouse":
				// "mouse 400 300" gives 400 and 300, read with '.' as the decimal point in any
				// locale; with fewer than two numbers, xy[1] throws.
				float[] xy = rest.Split(' ').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
				Host.Mouse(xy[0], xy[1]);
				break;
			case "press":
				Host.Press();
				break;
			case "release":
				Host.Release();
				break;
			case "click":
				// Press and release land in different frames: one frame runs between them, and the
				// frame after the switch follows the release.
				Host.Press();
				Host.Frame();
				Host.Release();
				break;
			case "key":
				Host.Key(rest);
				break;
			case "type":
				// The two characters backslash and b become one backspace, which GUI.TextField
				// treats as deleting the last character.
				Host.Type(rest.Replace("\\b", "\b"));
				break;
			case "wait":
				// The loop stops one frame short because the frame after the switch completes the
				// count: "wait 1" gives 1 / 0.02 = 50 frames, 49 here and one below. "wait 0"
				// still runs one frame.
				for (int frames = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Time.deltaTime); frames > 1; frames--)
					Host.Frame();
				break;
			// show, objects, gizmos, an empty line and unknown words return before the frame at
			// the end, so they only report and let no game time pass.
			case "show":
				Show();
				return;
			case "objects":
				foreach (GameObject o in Host.Objects)
				{
					var animation = (Animation)o.GetComponent(typeof(Animation));
					var sound = (AudioSource)o.GetComponent(typeof(AudioSource));
					output.WriteLine(o.name + " " + o.transform.position + (o.active ? "" : " inactive")
						+ (animation != null && Host.Clip(animation) != null ? " clip " + Host.Clip(animation) : "")
						+ (sound != null && Host.Sound(sound) != null ? " sound " + Host.Sound(sound) : ""));
				}
				return;
			case "gizmos":
				Host.DrawGizmos();
				Host.gizmos.ForEach(output.WriteLine);
				return;
			case "":
				return;
			default:
				output.WriteLine("unknown command: " + line);
				return;
		}
		Host.Frame();
	}

	void Show()
	{
		output.WriteLine("level " + Host.level + ", cursor " + (Screen.showCursor ? "shown" : "hidden"));
		// Only each object's own active flag is checked, not its parents'.
		foreach (GameObject o in Host.Objects.Where(o => o.active))
		{
			if (o.guiText != null)
				output.WriteLine("text " + o.name + ": " + o.guiText.text);
			if (o.guiTexture != null && o.guiTexture.enabled)
				output.WriteLine(string.Format(CultureInfo.InvariantCulture, "picture {0} alpha {1:0.##} at {2}", o.name, o.guiTexture.color.a, o.guiTexture.pixelInset));
		}
		Host.gui.ForEach(output.WriteLine);
	}
}
