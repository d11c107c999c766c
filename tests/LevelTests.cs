/*
 * Plays the level and training scenes through Play's scripted input and time and checks the game's
 * rules from outside: aiming, the three weapons and their counts, the clock and the spawner
 * schedule, hit points and death, crates and their items, and how soldiers, tanks, planes and
 * trucks move, fire and leave. Most tests wait with Play.Until for an enemy or event within a time
 * limit rather than at a fixed moment, and read state through static fields such as
 * MainScript.ammoCount and hpScript.hp. The worked counts below rely on setBalle, setGrenade and
 * setRocket adding their argument.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
	static MainScript Gun => Get<MainScript>("sulfateuse");

	// The level, with a player who lasts until the late enemies come.
	static Play LongLevel()
	{
		var play = new Play("level");
		// Soldier hits take 1 HP and rockets 10 to 15 in these tests, so 1000 outlasts waits of a
		// minute or more.
		hpScript.hp = 1000;
		return play;
	}

	/// <summary>
	/// Returns the first soldier seen playing the tir clip within 30 seconds; the assignment inside
	/// the condition keeps that object for the caller.
	/// </summary>
	static GameObject FiringSoldier(Play play)
	{
		GameObject soldier = null;
		play.Until(() => (soldier = All("boche").FirstOrDefault(b => Clip(b) == "tir")) != null, 30);
		return soldier;
	}

	[Fact]
	public void CannonAndCrosshairFollowThePointerUntilDeath()
	{
		var play = new Play("level");
		play.Do("mouse 700 300");
		Assert.InRange(Find("canon").transform.eulerAngles.y, 20, 45);
		// The crosshair is a 30-pixel square centred on the pointer: 700 − 15 = 685 and 300 − 15 =
		// 285.
		Assert.Equal(new Rect(685, 285, 30, 30), Get<GUITexture>("cibleur").pixelInset);
		play.Do("mouse 400 550");
		// Angles come back between 0 and 360, so 300 to 350 is a turn of 10 to 60 degrees the
		// negative way about x.
		Assert.InRange(Find("canon").transform.eulerAngles.x, 300, 350);
		// 100 damage kills a player at the starting 100 HP; the crosshair then moves off screen to
		// x −500 and the cursor shows again.
		Get<hpScript>("hitSprite").changeHp(100);
		play.Do("wait 0.1");
		Assert.Equal(-500, Get<GUITexture>("cibleur").pixelInset.x);
		Assert.True(Screen.showCursor);
		// Laid flat: the camera's rotation turned 90 degrees about its x axis.
		Vector3 up = Find("canon").transform.rotation * Vector3.up, view = Find("laCamera").transform.rotation * Vector3.forward;
		Assert.True(Vector3.Dot(up, view) > 0.99f);
	}

	[Fact]
	public void MachineGunSpinsShakesAndHitsWhileHeld()
	{
		var play = new Play("level");
		GameObject soldier = FiringSoldier(play);
		play.Aim(soldier.transform.position);
		Quaternion barrel = Find("canonSulfateuse").transform.localRotation;
		float z = Find("sulfateuse").transform.localPosition.z;
		// The press itself spends one round: 500 becomes 499.
		play.Do("press");
		Assert.Equal(499, MainScript.ammoCount);
		Assert.NotEqual(z, Find("sulfateuse").transform.localPosition.z);
		// Held 0.25 s longer, the gun spends two or three more rounds, leaving 496 or 497; the
		// barrel has spun and the gun's z has moved.
		play.Do("wait 0.25", "release", "wait 0.5");
		Assert.InRange(MainScript.ammoCount, 496, 497);
		Assert.NotEqual(barrel, Find("canonSulfateuse").transform.localRotation);
		// The soldier, aimed at directly, lost at least one of its 3 HP.
		Assert.True(Get<destroyObjet>(soldier).hp < 3);
	}

	[Fact]
	public void GrenadeAndRocketLaunchWhileAnyRemainAfterTheReload()
	{
		var play = new Play("level");
		// After 0.1 s the grenade goes at once, 20 becomes 19; c pressed right after launches
		// nothing until a further second has passed.
		play.Do("wait 0.1", "key x");
		Assert.Equal(19, MainScript.grenadeCount);
		Assert.Single(All("grenade"));
		play.Do("key c");
		Assert.Equal(20, MainScript.rocketCount);
		play.Do("wait 1", "key c");
		Assert.Equal(19, MainScript.rocketCount);
		Assert.Single(All("rocket"));
		// 19 − 19 leaves no grenades, so x after the reload must leave the count at 0.
		Gun.setGrenade(-19);
		play.Do("wait 1.1", "key x");
		Assert.Equal(0, MainScript.grenadeCount);
	}

	[Fact]
	public void GrenadeThrownHighEnoughLandsOnASoldierAndKillsIt()
	{
		var play = new Play("level");
		GameObject soldier = FiringSoldier(play);
		Vector3 from = Gun.posLauncher.position, to = soldier.transform.position;
		// d is the horizontal distance to the soldier, v the launch speed and g gravity; the
		// formula below is tan θ = (v² − √(v⁴ − g(g d² + 2 Δy v²))) / (g d), with Δy the soldier's
		// height above the launcher.
		float d = new Vector3(to.x - from.x, 0, to.z - from.z).magnitude, v = Gun.initialSpeedGrenade, g = 9.81f;
		// The lower of the two pitches whose arc runs from the launcher through the soldier.
		double tan = (v * v - Math.Sqrt(v * v * v * v - g * (g * d * d + 2 * (to.y - from.y) * v * v))) / (g * d);
		// A point d·tan θ above the launcher, over the soldier, puts the aim line at that pitch;
		// it must still fall on the screen.
		play.Aim(new Vector3(to.x, from.y + d * (float)tan, to.z));
		Assert.True(Input.mousePosition.y < Screen.height);
		int kills = destroyObjet.kill;
		play.Do("key x");
		play.Until(() => destroyObjet.kill > kills, 3);
		// The soldier, or one that stands where it stands, took the grenade's 7 from its 3 HP.
		Assert.Contains(All("boche"), b => Get<destroyObjet>(b).hp == 3 - 7);
	}

	[Fact]
	public void FireShootsOneBulletAlongTheMouseRay()
	{
		var play = new Play("level");
		// The pointer sits below the centre; the one bullet Fire makes starts within 0.01 of
		// height 0.
		play.Do("mouse 400 100", "wait 0.1");
		Gun.Fire();
		Assert.Equal(499, MainScript.ammoCount);
		Assert.InRange(All("missile").Single().transform.position.y, -0.01f, 0.01f);
	}

	[Fact]
	public void FireNeedsRoundsAndTheReloadTime()
	{
		var play = new Play("level");
		play.Do("wait 0.1");
		// Two Fire calls at once spend one round: the second comes inside the reload time.
		Gun.Fire();
		Gun.Fire();
		Assert.Equal(499, MainScript.ammoCount);
		play.Do("wait 0.6");
		// After 0.6 s the reload is over, but 499 − 499 leaves no rounds, so Fire spends nothing
		// and no second particle appears.
		Gun.setBalle(-499);
		Gun.Fire();
		Assert.Equal(0, MainScript.ammoCount);
		Assert.Empty(All("particule").Skip(1));
	}

	[Fact]
	public void ClockShowsPaddedSecondsAndSwitchesTheSpawnersOn()
	{
		var play = new Play("level");
		GameObject[] spawners = Gun.allGenerator;
		// Seven seconds read as minute 0 and seconds padded to 07.
		play.Until(() => MainScript.totalSeconde >= 7, 8);
		Assert.Equal("0", Text("minute"));
		Assert.Equal("07", Text("seconde"));
		Assert.Equal("musique", Host.Sound(Get<AudioSource>("sulfateuse")));
		// The fifth spawner switches on at 10 s and the first four at 20 s; each upper bound
		// leaves 0.03 s for the step at which Until sees the change.
		Assert.False(spawners[4].active);
		play.Until(() => spawners[4].active, 4);
		Assert.InRange(MainScript.totalSeconde, 10, 10.03f);
		Assert.DoesNotContain(spawners.Take(4), s => s.active);
		play.Until(() => spawners[0].active, 11);
		Assert.InRange(MainScript.totalSeconde, 20, 20.03f);
		Assert.All(spawners, s => Assert.True(s.active));
	}

	[Fact]
	public void SoldiersFireTakesHpThatTheHudShows()
	{
		var play = new Play("level");
		// The first hit from a soldier takes 100 to 99, and the HUD text follows.
		play.Until(() => hpScript.hp < 100, 30);
		Assert.Equal("99", Text("txtVie"));
	}

	[Fact]
	public void ChangeHpDamagesHealsAndNeverHealsTheDead()
	{
		var play = new Play("level");
		play.Do("wait 0.1");
		var hp = Get<hpScript>("hitSprite");
		// 100 − 30 + 10 = 80; a further 100 damage gives −20.
		hp.changeHp(30);
		hp.changeHp(-10);
		Assert.Equal(80, hpScript.hp);
		hp.changeHp(100);
		Assert.Equal(-20, hpScript.hp);
		// A heal on a dead player is not added: hp reads 0, not −10.
		hp.changeHp(-10);
		Assert.Equal(0, hpScript.hp);
	}

	[Fact]
	public void DeathTiltsTheCameraFadesToBlackAndLoadsTheEnd()
	{
		var play = new Play("level");
		play.Do("wait 5");
		Get<hpScript>("hitSprite").changeHp(100);
		// Read at the killing hit, so the end screen must show the seconds survived up to death,
		// as 5.x becomes 05, not up to the scene change.
		float survived = MainScript.totalSeconde;
		play.Do("wait 1.5");
		// 1.5 s after death the black overlay is near half opacity and the camera's rotation has
		// turned about x.
		Assert.InRange(Get<GUITexture>("fonduNoir").color.a, 0.45f, 0.5f);
		Assert.InRange(Find("laCamera").transform.rotation.x, 0.1f, 0.27f);
		play.Until(() => Host.level == "end", 2);
		play.Do("wait 0.1");
		Assert.Equal(((int)survived).ToString("00"), Text("seconde"));
	}

	[Fact]
	public void TrainingHasNoClockAndMGoesBackToTheMenu()
	{
		var play = new Play("canonGameTraining");
		play.Do("wait 1");
		// Training shows the menu hint where the time would be and leaves the minute text empty.
		Assert.Equal("Press M to go back to the menu", Text("time"));
		Assert.Equal("", Text("minute"));
		play.Do("key m");
		Assert.Equal("intro", Host.level);
	}

	[Fact]
	public void RocketKillCountsAndTheSoldierRollsThenGoes()
	{
		var play = new Play("level");
		GameObject soldier = FiringSoldier(play);
		int kills = destroyObjet.kill, score = destroyObjet.score;
		play.Aim(soldier.transform.position);
		play.Do("key c");
		play.Until(() => (soldier = All("boche").FirstOrDefault(b => Get<destroyObjet>(b).hp <= 0)) != null, 3);
		Assert.Equal(kills + 1, destroyObjet.kill);
		Assert.Equal(score + 10, destroyObjet.score);
		// The blast throws the body: it loses HP while fast, but its kill counts once.
		soldier.rigidbody.velocity = new Vector3(0, 40, 0);
		play.Do("wait 0.1");
		Assert.Equal(kills + 1, destroyObjet.kill);
		// About 1.9 s after the throw the body shouts and is still there; it goes within 0.2 s
		// more.
		play.Do("wait 1.8");
		Assert.StartsWith("cri", Host.Sound(Get<AudioSource>(soldier)));
		Assert.False(Gone(soldier));
		play.Until(() => Gone(soldier), 0.2f);
	}

	[Fact]
	public void ShotCrateGivesRoundsAndItsItemRisesAndGoes()
	{
		var play = LongLevel();
		GameObject crate = null;
		// Waits for a crate lower than 1.1.
		play.Until(() => (crate = All("caisse").FirstOrDefault(c => c.transform.position.y < 1.1f)) != null, 60);
		// 500 − 450 leaves 50; the crate adds 30, and holding fire until it goes spends 1 to 15,
		// so 65 to 79 remain.
		Gun.setBalle(-450);
		play.Aim(crate.transform.position);
		play.Do("press");
		play.Until(() => Gone(crate), 1.5f);
		play.Do("release");
		Assert.InRange(MainScript.ammoCount, 65, 79);
		GameObject item = All("itemBalle").Single();
		float y = item.transform.position.y;
		play.Do("wait 1");
		// The item rises more than 5 units in a second and is gone within one more.
		Assert.True(item.transform.position.y > y + 5);
		play.Until(() => Gone(item), 1);
	}

	[Fact]
	public void CrateGivesWhatRunsLowInOrderThenAtRandom()
	{
		var play = new Play("level");
		play.Do("wait 0.1");
		GameObject prefab = ((caisseGenerator)Gun.optionGenerator.GetComponent(typeof(caisseGenerator))).caisse;
		// Places a fresh crate far off at (1000, 1, 100) with a bullet on it, waits a short step,
		// and returns the name of the newest item object.
		Func<string> shoot = () =>
		{
			var crate = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(1000, 1, 100), Quaternion.identity);
			crate.name = "caisse";
			UnityEngine.Object.Instantiate(Gun.projectile, crate.transform.position, Quaternion.identity).name = "missile";
			play.Do("wait 0.02");
			return Host.Objects.Last(o => o.name.StartsWith("item")).name;
		};
		// Items follow what runs low: 50 rounds become 80 (+30); 20 − 11 = 9 grenades become 14
		// (+5); 9 rockets become 14; 40 HP become 50 (+10).
		Gun.setBalle(-450);
		Assert.Equal("itemBalle", shoot());
		Assert.Equal(80, MainScript.ammoCount);
		Gun.setBalle(100);
		Gun.setGrenade(-11);
		Assert.Equal("itemGrenade", shoot());
		Assert.Equal(14, MainScript.grenadeCount);
		Gun.setRocket(-11);
		Assert.Equal("itemRocket", shoot());
		Assert.Equal(14, MainScript.rocketCount);
		Get<hpScript>("hitSprite").changeHp(60);
		Assert.Equal("itemVie", shoot());
		Assert.Equal(50, hpScript.hp);
		// With nothing low, any of the four kinds may come.
		Assert.Contains(shoot(), new[] { "itemBalle", "itemGrenade", "itemRocket", "itemVie" });
		// Five shots give five items, none gone within the short waits.
		Assert.Equal(5, Host.Objects.Count(o => o.name.StartsWith("item")));
	}

	[Fact]
	public void UntouchedCrateExplodesByItself()
	{
		var play = LongLevel();
		GameObject crate = null;
		play.Until(() => (crate = All("caisse").FirstOrDefault()) != null, 60);
		// Untouched, the crate goes within 8.1 s and leaves an explosion where it stood.
		play.Until(() => Gone(crate), 8.1f);
		Assert.Contains(All("explosion"), e => Vector3.Distance(e.transform.position, crate.transform.position) < 0.01f);
	}

	[Fact]
	public void SoldierRunsToItsWaypointFiresAndLeavesByAnExit()
	{
		var play = LongLevel();
		GameObject soldier = FiringSoldier(play);
		Vector3 way = Find("wayBoche").transform.position, at = soldier.transform.position;
		// The firing soldier stands in a box around its waypoint: x from 4 before to 42 past it, z
		// from 4 before to 9 past.
		Assert.InRange(at.x, way.x - 4, way.x + 42);
		Assert.InRange(at.z, way.z - 4, way.z + 9);
		float hp = hpScript.hp;
		play.Do("wait 2.1");
		Assert.True(hpScript.hp < hp);
		play.Until(() => Gone(soldier), 30);
		// It is gone only once outside the x band from 916 to 1094.
		Assert.True(soldier.transform.position.x < 916 || soldier.transform.position.x > 1094);
	}

	[Fact]
	public void TankStopsAtItsWaypointAndFiresAtThePlayer()
	{
		var play = LongLevel();
		play.Until(() => All("tank").Any(), 25);
		GameObject tank = All("tank")[0];
		play.Until(() => !Get<Animation>(tank).isPlaying, 30);
		// Once its animation stops, the tank stands between 4 before and 84 past its waypoint on
		// x.
		Assert.InRange(tank.transform.position.x - Find("wayTank").transform.position.x, -4, 84);
		play.Until(() => All("rocket_ennemi").Any(), 1.1f);
		Vector3 aim = Get<tankScript>(tank).model.transform.rotation * Vector3.forward;
		Vector3 toCamera = Find("laCamera").transform.position - tank.transform.position;
		// A dot above 0.99 means the model faces the camera within about 8 degrees across the
		// ground, since cos 8° ≈ 0.99.
		Assert.True(Vector3.Dot(aim, new Vector3(toCamera.x, 0, toCamera.z).normalized) > 0.99f);
		GameObject rocket = All("rocket_ennemi")[0];
		float hp = hpScript.hp;
		play.Until(() => Gone(rocket), 3);
		Assert.True(hpScript.hp <= hp - 10);
	}

	[Fact]
	public void PlaneDropsAHomingMegaRocketThatHitsThePlayer()
	{
		var play = LongLevel();
		play.Until(() => All("avion").Any(), 25);
		Transform propeller = Get<avionScript>(All("avion")[0]).helice.transform;
		Quaternion turn = propeller.rotation;
		play.Until(() => All("mega_rocket").Any(), 15);
		Assert.NotEqual(turn, propeller.rotation);
		GameObject rocket = All("mega_rocket")[0];
		float hp = 0;
		// The condition keeps the HP last seen while the rocket existed, so the difference after
		// it goes is that one hit's damage: 15.
		play.Until(() => { if (!Gone(rocket)) hp = hpScript.hp; return Gone(rocket); }, 15);
		Assert.Equal(15, hp - hpScript.hp);
		GameObject plane = propeller.parent.gameObject;
		play.Until(() => Gone(plane), 30);
		// The plane leaves more than 120 away on x from 1000.
		Assert.True(Math.Abs(plane.transform.position.x - 1000) > 120);
	}

	[Fact]
	public void HitPlaneScoresSmokesGlidesAndCrashes()
	{
		var play = LongLevel();
		play.Until(() => All("avion").Any(), 25);
		GameObject plane = All("avion")[0];
		int score = destroyObjet.score;
		// A rocket placed at the plane's own position hits it on the next step; the plane is worth
		// 100 points and starts smoking.
		UnityEngine.Object.Instantiate(Gun.rocket, plane.transform.position, Quaternion.identity).name = "rocket";
		play.Do("wait 0.1");
		Assert.Equal(score + 100, destroyObjet.score);
		Assert.True(Get<avionScript>(plane).fumee.active);
		play.Until(() => Gone(plane), 10);
		// It glides down before it goes: y from 0 to 4, with an explosion below height 1.
		Assert.InRange(plane.transform.position.y, 0, 4);
		Assert.Contains(All("explosion"), e => e.transform.position.y < 1);
	}

	[Fact]
	public void TruckSwitchesOnItsSoldiersThenLeavesOnItsSide()
	{
		var play = LongLevel();
		play.Until(() => All("camion").Any(), 25);
		GameObject truck = All("camion")[0];
		float start = truck.transform.position.x;
		var unit = Get<startPointScript>(truck);
		play.Until(() => unit.activate, 30);
		play.Until(() => All("boche").Any(b => Vector3.Distance(b.transform.position, truck.transform.position) < 6), 1);
		// The exit depends on the side it came from: a start beyond x 1000 uses exitCamion2.
		Vector3 exit = Find(start > 1000 ? "exitCamion2" : "exitCamion1").transform.position;
		float away = Vector3.Distance(truck.transform.position, exit);
		play.Do("wait 9");
		// In 9 s it closes at least 20 units on that exit.
		Assert.True(Vector3.Distance(truck.transform.position, exit) < away - 20);
	}

	[Fact]
	public void EverySpawnerMakesItsCopies()
	{
		var play = LongLevel();
		// First waits for a soldier within half a unit of (1060, 1, 160).
		play.Until(() => All("boche").Any(b => Vector3.Distance(b.transform.position, new Vector3(1060, 1, 160)) < 0.5f), 12);
		var kinds = new System.Collections.Generic.HashSet<string> { "tank", "avion", "camion", "caisse" };
		// RemoveWhere strikes each kind once seen and its count is never negative, so the
		// condition only waits for the set to empty: each kind must appear at some point within 50
		// s, not all at once.
		play.Until(() => kinds.RemoveWhere(name => All(name).Any()) >= 0 && kinds.Count == 0, 50);
	}

	[Fact]
	public void SpawnPointPacksStayWithinTheirSizeAndTheCaps()
	{
		var play = new Play("level");
		play.Do("wait 0.1");
		// One soldier in the first step, a pack of 2 or 3 after 1.5 s, and no more in the next 4.3
		// s.
		Assert.Single(All("boche"));
		play.Do("wait 1.5");
		int pack = All("boche").Length;
		Assert.InRange(pack, 2, 3);
		play.Do("wait 4.3");
		Assert.Equal(pack, All("boche").Length);
		try
		{
			// maxObject is static, so the finally puts 40 back for the other tests even when an
			// assertion fails.
			startPointScript.maxObject = 3;
			play = new Play("level");
			play.Do("wait 9.9");
			Assert.Equal(3, startPointScript.nb_object);
		}
		finally
		{
			startPointScript.maxObject = 40;
		}
		play = new Play("level");
		// The first soldier came in the first frame; one more may come.
		Get<startPointScript>("startBoche").genrationMax = 1;
		play.Do("wait 9.9");
		Assert.Equal(2, startPointScript.nb_object);
	}

	[Fact]
	public void GizmosDrawASphereOnEveryWaypointAndStartPoint()
	{
		var play = new Play("level");
		play.Do("gizmos");
		string spheres = play.Output.ToString();
		// Positions print through the stub's Vector3 text, whole numbers without decimals.
		Assert.Contains("sphere (960, 1, 80) radius 1", spheres);
		Assert.Contains("sphere (1000, 1, 150) radius 1", spheres);
		Assert.Contains("sphere (950, 1, 175) radius 2", spheres);
		Assert.Equal(18, Host.gizmos.Count);
	}
}
