/*
 * Drives the splash, intro and end scenes through Play, which feeds typed commands such as "mouse
 * x y", "click" and "wait s" to the game and runs frames, then checks textures, camera positions,
 * the loaded level and the GUI lines Host records. Each test starts its own Play on a scene, and
 * tests use Play's static helpers Find and Get directly.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void SplashFadesInStaysFadesOutThenLoadsIntro()
	{
		var play = new Play("splash");
		play.Do("wait 1");
		// One second in, the splash is only partly faded in, so its alpha is checked within a
		// band.
		Assert.InRange(Get<GUITexture>("splash").color.a, 0.45f, 0.55f);
		play.Do("wait 2");
		Assert.Equal(1f, Get<GUITexture>("splash").color.a);
		// At three seconds the splash is still loaded, and by seven it has given way to intro.
		Assert.Equal("splash", Host.level);
		play.Do("wait 4");
		Assert.Equal("intro", Host.level);
	}

	[Fact]
	public void MenuItemRollsUnderThePointerAndHighscoreSlidesTheCamera()
	{
		var play = new Play("intro");
		play.Do("mouse 400 203", "wait 0.5");
		// Hovering the highscore item raises its z from 8 to 8.5, compared to three decimal
		// places.
		Assert.Equal(8.5f, Find("highscore").transform.position.z, 3);
		play.Do("mouse 0 0", "wait 0.5");
		Assert.Equal(8f, Find("highscore").transform.position.z, 3);
		play.Do("mouse 400 203", "click", "wait 3");
		Assert.Equal(1020f, Find("camera").transform.position.x);
		Assert.False(Get<listHighscore>("camera").titre.active);
	}

	[Fact]
	public void HighscoreListShowsTheServersScoresAndBackHidesIt()
	{
		using (var scores = new Scores())
		{
			// A pseudo with a comma gives a record without a dash, which is skipped.
			scores.Post("bob,nodash", 125);
			scores.Post("ann", 7);
			var play = new Play("intro");
			play.Do("mouse 400 203", "click");
			// The scores are shown as minutes and seconds, so 125 reads "2 : 05", with the higher
			// score listed first.
			play.Until(() => Host.gui.Contains("label 2 : 05          bob\n0 : 07          ann"), 10);
			play.Do("mouse 400 300", "click", "wait 3");
			Assert.Equal(1037.715f, Find("camera").transform.position.x);
			Assert.False(Get<listHighscore>("camera").enabled);
			Assert.DoesNotContain(Host.gui, line => line.StartsWith("label"));
		}
	}

	[Fact]
	public void InfoScreenShowsHelpAndItsPlayItemLoadsTheLevel()
	{
		var play = new Play("intro");
		Assert.False(Get<GUITexture>("aide").enabled);
		play.Do("mouse 400 397", "click", "wait 3");
		Assert.Equal(1046f, Find("camera").transform.position.x);
		Assert.True(Get<GUITexture>("aide").enabled);
		play.Do("mouse 400 300", "click");
		Assert.Equal("level", Host.level);
	}

	[Fact]
	public void InfoItemWorksOnlyWithTheCameraHome()
	{
		var play = new Play("intro");
		play.Do("mouse 400 203", "click");
		// The camera is sliding to the highscores; the pointer follows the info item.
		play.Do("mouse 712 397", "click");
		Assert.Contains("goInfo", play.Output.ToString());
		// The click still logs goInfo, but playButton on the camera stays disabled.
		Assert.False(Get<playButton>("camera").enabled);
	}

	[Fact]
	public void TrainingItemSendsPlayToTraining()
	{
		var play = new Play("intro");
		play.Do("mouse 400 300", "click", "wait 3");
		Assert.True(menu.trainingMode);
		play.Do("click");
		Assert.Equal("canonGameTraining", Host.level);
		Assert.False(menu.trainingMode);
	}

	[Fact]
	public void PictureButtonsHoverAndLoadTheirLevel()
	{
		var play = new Play("intro");
		play.Do("mouse 0 0");
		Assert.Contains("texture jouer (650, 520, 128, 64)", Host.gui);
		play.Do("mouse 700 50");
		// Screen y counts up from the bottom of a 600 pixel screen, so mouse y 50 is GUI y 550,
		// inside the button's 520 to 584 band.
		Assert.Contains("texture jouerOver (650, 520, 128, 64)", Host.gui);
		play.Do("click");
		Assert.Equal("level", Host.level);
		play = new Play("end");
		play.Do("mouse 80 50", "click");
		Assert.Equal("intro", Host.level);
	}
}
