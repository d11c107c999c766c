/*
 * Drives the end scene with scripted typing, pointer and clicks and checks the score form: the
 * time shown, the pseudo's rules, and sending the score to a local Scores server, including a
 * retry after a send to a port where nothing was started yet.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;

public class EndTests
{
	/// <summary>
	/// Eleven backspaces typed into the pseudo field; after it a fresh name can be typed, and alone
	/// it leaves a pseudo that the form refuses.
	/// </summary>
	static readonly string Erase = "type " + new string('\b', 11);

	[Fact]
	public void EndScreenSendsPseudoAndTimeOnce()
	{
		using (var scores = new Scores())
		{
			// 125.6 seconds should read as minute 2 and seconds 05, and be sent as the whole
			// number 125.
			MainScript.totalSeconde = 125.6f;
			var play = new Play("end");
			play.Do(Erase + "zoe", "mouse 400 300", "wait 0.2");
			Assert.Equal("2", Text("minute"));
			Assert.Equal("05", Text("seconde"));
			Assert.Equal(0.5f, Find("envoyer").transform.position.z, 3);
			play.Do("click");
			play.Until(() => Text("info") == "Score sent", 5);
			// A second click after success must not send again, so the list holds the single entry
			// 125-zoe.
			play.Do("click", "wait 1");
			Assert.Equal("125-zoe", scores.List());
		}
	}

	[Fact]
	public void PseudoIsCheckedAndAFailedSendCanBeRetried()
	{
		int port = Scores.FreePort();
		// The free port has no server yet, so the first valid send fails and the form offers a
		// retry.
		Environment.SetEnvironmentVariable("SCORE_URL", "http://127.0.0.1:" + port + "/");
		var play = new Play("end");
		play.Do("mouse 400 300", "click");
		Assert.Equal("Invalid pseudo", Text("info"));
		Get<GUIText>("info").text = "";
		play.Do(Erase, "click");
		Assert.Equal("Invalid pseudo", Text("info"));
		play.Do("type " + new string('a', 30));
		// Thirty letters typed, only 25 kept.
		Assert.Equal(25, Get<endGameScript>("envoyer").stringPseudo.Length);
		play.Do("click");
		play.Until(() => Text("info") == "Error in the request...retry", 5);
		using (var scores = new Scores(port))
		{
			play.Do("click");
			play.Until(() => Text("info") == "Score sent", 5);
			Assert.EndsWith("-" + new string('a', 25), scores.List());
		}
	}
}
