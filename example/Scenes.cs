// The game's scenes, built as the engine's player would load them: objects with the game's
// scripts on them and their fields set. Art is a blank placeholder with a name.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	// The score server's address: the setting SCORE_URL, by default the stand-in on this machine.
	static string ScoreUrl => Environment.GetEnvironmentVariable("SCORE_URL") ?? "http://127.0.0.1:5080/";

	/// <summary>
	/// "level" and "canonGameTraining" build the same scene and differ only in the training flag
	/// handed to MainScript; any other name throws ArgumentException before anything is created.
	/// </summary>
	public static void Build(string level)
	{
		switch (level)
		{
			case "splash": Splash(); break;
			case "intro": Intro(); break;
			case "level": Level(false); break;
			case "canonGameTraining": Level(true); break;
			case "end": End(); break;
			default: throw new ArgumentException("no level " + level);
		}
	}

	/// <summary>
	/// The parent is set before the position, and the position setter converts to local
	/// coordinates, so x, y and z are world coordinates whether or not there is a parent; a null
	/// parent leaves the object at the root.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, GameObject parent = null)
	{
		var o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static T Add<T>(GameObject o) where T : Component => (T)o.AddComponent(typeof(T));

	/// <summary>
	/// Returns the same object it was given, so a call can wrap a Make or end a chain.
	/// </summary>
	static GameObject Prefab(GameObject o)
	{
		Host.Prefab(o);
		return o;
	}

	static Texture2D Picture(string name) => new Texture2D(1, 1) { name = name };

	static AudioClip Sound(string name) => new AudioClip { name = name };

	static GUIText Text(string name) => Add<GUIText>(Make(name, 0, 0, 0));

	/// <summary>
	/// An overlay made with enabled false stays out of Game.Show, which lists only enabled
	/// pictures.
	/// </summary>
	static GUITexture Overlay(string name, Color color, bool enabled = true)
	{
		var picture = Add<GUITexture>(Make(name, 0, 0, 0));
		picture.texture = Picture(name);
		picture.color = color;
		picture.enabled = enabled;
		return picture;
	}

	static Rigidbody Body(GameObject o, bool gravity, float drag)
	{
		var body = Add<Rigidbody>(o);
		body.useGravity = gravity;
		body.drag = drag;
		return body;
	}

	static void Sphere(GameObject o, float radius) => Add<SphereCollider>(o).radius = radius;

	static void Box(GameObject o, float x, float y, float z) => Add<BoxCollider>(o).size = new Vector3(x, y, z);

	/// <summary>
	/// Every spawner starts with activate set; a caller that wants it off must clear it afterwards,
	/// as the truck's does.
	/// </summary>
	static startPointScript Spawner(GameObject o, GameObject objet, string nomObjet, int timer, int genrationMax, params Transform[] startPoint)
	{
		var spawner = Add<startPointScript>(o);
		spawner.activate = true;
		spawner.objet = objet;
		spawner.nomObjet = nomObjet;
		spawner.timer = timer;
		spawner.genrationMax = genrationMax;
		spawner.startPoint = startPoint;
		return spawner;
	}

	/// <summary>
	/// The hover picture's name is the button's name plus "Over"; lien is handed over unchanged.
	/// </summary>
	static menuButton PictureButton(string name, string lien, float x, float y)
	{
		var button = Add<menuButton>(Make(name, 0, 0, 0));
		button.normalTexture = Picture(name);
		button.overTexture = Picture(name + "Over");
		button.xPosition = x;
		button.yPosition = y;
		button.textureWidth = 128;
		button.textureHeight = 64;
		button.lien = lien;
		return button;
	}

	static void Splash()
	{
		// Opaque white; after timeVisible of 2 the splash script gets "intro" as the scene to go
		// to.
		GUITexture picture = Overlay("splash", new Color(1, 1, 1, 1));
		var fade = Add<splash>(picture.gameObject);
		fade.timeVisible = 2;
		fade.link = "intro";
	}

	// The camera looks along +z; each screen's items stand 8 ahead of it.
	static void Intro()
	{
		GameObject cam = Make("camera", 1037.715f, 2, 0);
		Add<Camera>(cam);
		GameObject titre = Make("titre", 1037.715f, 5, 8);
		var list = Add<listHighscore>(cam);
		// The high-score list and the play button start disabled, while both share the title
		// object and a camera speed of 10.
		list.enabled = false;
		list.URL = ScoreUrl;
		list.speedCam = 10;
		list.titre = titre;
		list.skinGui = new GUISkin { name = "skin" };
		var play = Add<playButton>(cam);
		play.enabled = false;
		play.speedCam = 10;
		play.titre = titre;
		// Each entry is name, link, x and y: three buttons stacked in the camera's column at x
		// 1037.715, "back" to its left at 1020 and "PLAY2" to its right at 1046, all at z 8 with a
		// 3 by 1 by 1 box.
		foreach (var item in new[] {
			Tuple.Create("play", "goInfo", 1037.715f, 3.5f), Tuple.Create("training2", "goInfo", 1037.715f, 2f),
			Tuple.Create("highscore", "highscore", 1037.715f, 0.5f), Tuple.Create("back", "goMenu", 1020f, 2f),
			Tuple.Create("PLAY2", "level", 1046f, 2f) })
		{
			GameObject o = Make(item.Item1, item.Item3, item.Item4, 8);
			Box(o, 3, 1, 1);
			var m = Add<menu>(o);
			m.link = item.Item2;
			m.cam = cam;
			m.speed = 0.05f;
			m.maxRoll = 10;
		}
		// The help picture is built hidden.
		Overlay("aide", new Color(1, 1, 1, 1), false);
		Make("playerIntro", 1037.715f, 0, 4);
		PictureButton("jouer", "level", 650, 520);
	}

	static void End()
	{
		Add<Camera>(Make("camera", 0, 1, -10));
		GameObject item = Make("envoyer", 0, 1, 0);
		Box(item, 3, 1, 1);
		var end = Add<endGameScript>(item);
		end.speed = 0.05f;
		end.maxRoll = 10;
		// Find looks the camera up by name among the live objects, so it works only because the
		// camera was made at the start of this method.
		end.cam = GameObject.Find("camera");
		end.URL = ScoreUrl;
		end.guiScore = Text("score");
		end.info = Text("info");
		// These two texts are reached only through their names, since nothing here keeps a
		// reference to them.
		Text("minute");
		Text("seconde");
		PictureButton("retour", "retourIntro", 20, 520);
	}

	// The ground's top is at y 0; the player stands at z 30 and looks along +z. The cannon turns
	// about the camera's point, so what it fires goes where the pointer is.
	static void Level(bool training)
	{
		// The box is centred 5 below the ground and 10 tall, so its top lies at y 0; it spans x
		// 800 to 1200 and z 0 to 600.
		GameObject terrain = Make("Terrain", 1000, -5, 300);
		Box(terrain, 400, 10, 600);
		// The player's hit target sits at the player's point (1000, 6, 30) with a sphere of radius
		// 4.
		GameObject hitSprite = Make("hitSprite", 1000, 6, 30);
		Add<hpScript>(hitSprite).hpLevel = 100;
		Sphere(hitSprite, 4);
		GameObject canon = Make("canon", 1000, 6, 30);
		GameObject gun = Make("sulfateuse", 1000, 6, 31, canon);
		// The gun is turned 90 degrees about x before its children are made, so the barrel and
		// launcher stay at the world points given below instead of turning with it.
		gun.transform.rotation = Quaternion.Euler(90, 0, 0);
		GameObject barrel = Make("canonSulfateuse", 1000, 6, 32, gun);
		GameObject launcher = Make("posLauncher", 1000, 6, 35, gun);
		// The camera shares the cannon's point, which is what lets the cannon turn about it.
		GameObject laCamera = Make("laCamera", 1000, 6, 30);
		Add<Camera>(laCamera);
		var aim = Add<canonPosition>(laCamera);
		aim.canon = canon.transform;
		aim.laCamera = laCamera.transform;
		aim.cibleur = Overlay("cibleur", new Color(1, 0, 0, 1));
		aim.myHit = hitSprite;
		// The seven heads-up texts are reached only by their names.
		foreach (string hud in new[] { "txtBullet", "txtGrenade", "txtMissile", "minute", "seconde", "time", "txtVie" })
			Text(hud);
		Make("petits_point", 0, 0, 0);

		GameObject ways = Make("waypoints", 1000, 1, 150);
		Add<DrawWaypointGizmos_Script>(ways);
		// Each way point is made as a child of "waypoints"; for each kind of ground unit the exits
		// lie at x 905 and 1110, on either side of the centre line at x 1000.
		Func<string, float, float, float, Transform> way = (name, x, y, z) => Make(name, x, y, z, ways).transform;
		Transform wayBoche = way("wayBoche", 960, 1, 80), exitBoche1 = way("exitBoche1", 905, 1, 150), exitBoche2 = way("exitBoche2", 1110, 1, 150);
		Transform wayTank = way("wayTank", 950, 2, 110), exitTank1 = way("exitTank1", 905, 2, 200), exitTank2 = way("exitTank2", 1110, 2, 200);
		Transform wayCamion = way("wayCamion", 940, 2, 130), exitCamion1 = way("exitCamion1", 905, 2, 240), exitCamion2 = way("exitCamion2", 1110, 2, 240);
		GameObject skyWays = Make("waypointsAvion", 1000, 40, 300);
		Add<DrawWaypointGizmos_Script>(skyWays);
		Transform wayAvion = Make("wayAvion", 1000, 40, 200, skyWays).transform;
		Transform exitAvion1 = Make("exitAvion1", 850, 60, 450, skyWays).transform, exitAvion2 = Make("exitAvion2", 1150, 60, 450, skyWays).transform;
		// These boxes stand on the plane's two exit points, exitAvion1 and exitAvion2.
		Box(Make("WALLavion", 850, 60, 450), 30, 60, 30);
		Box(Make("WALLavion", 1150, 60, 450), 30, 60, 30);
		Box(Make("trancher", 1097, 2, 175), 2, 4, 200);

		GameObject startBoche = Make("startBoche", 1000, 1, 175);
		GameObject startAvion = Make("startPointAvion", 1000, 45, 550);
		GameObject startCaisse = Make("startPointCaisse", 960, 30, 100);
		GameObject startCamion = Make("startPointCamion", 1000, 2, 300);
		GameObject particule = Prefab(Make("particule", 0, 0, 0));
		GameObject explosion = Prefab(Make("explosion", 0, 0, 0));
		// A projectile has no drag and its own sphere, and is registered as a prefab; its
		// rigidbody is looked up again through the prefab. Bullets and grenades fall, while both
		// kinds of rocket do not.
		Func<string, bool, float, Rigidbody> shell = (name, gravity, radius) =>
		{
			GameObject o = Make(name, 0, 0, 0);
			Body(o, gravity, 0);
			Sphere(o, radius);
			return Prefab(o).rigidbody;
		};
		Rigidbody balle = shell("balle", true, 0.3f), grenade = shell("grenade", true, 0.5f);
		Rigidbody rocket = shell("rocket", false, 0.5f), rocketEnnemi = shell("rocket_ennemi", false, 0.5f);
		Add<balleScript>(balle.gameObject).explosion = explosion;
		Add<grenadeScript>(grenade.gameObject).explosion = explosion;
		Add<rocketScript>(rocket.gameObject).explosion = explosion;
		Add<rocketScript>(rocketEnnemi.gameObject).explosion = explosion;
		// Every destructible shares the one explosion, the gun and the hit target, and starts with
		// no items to drop; the crate alone replaces these with items.
		Func<GameObject, GameObject, float, int, destroyObjet> mortal = (o, generator, hp, point) =>
		{
			var d = Add<destroyObjet>(o);
			d.explode = explosion;
			d.hp = hp;
			d.point = point;
			d.myGenerator = generator;
			d.sprite = gun;
			d.hitSprite = hitSprite;
			d.options = new GameObject[0];
			return d;
		};

		GameObject boche = Make("boche", 0, 1, 0);
		var soldier = Add<bocheScript>(boche);
		soldier.model = Make("model", 0, 1, 0, boche);
		// These are the only clip names the soldier's Animation knows, and a CrossFade to any
		// other name does nothing.
		Host.AddClips(Add<Animation>(soldier.model), "course", "tir", "fixe", "mort");
		soldier.ombre = Make("ombre", 0, 0, 0, boche);
		soldier.posLauncher = Make("posLauncher", 0, 1.5f, 1, boche).transform;
		soldier.modelSpeed = 8;
		soldier.way = wayBoche;
		soldier.stopTime = 4;
		soldier.exitWay1 = exitBoche1;
		soldier.exitWay2 = exitBoche2;
		soldier.projectile = balle.gameObject;
		soldier.particule = particule;
		soldier.reloadTimeSulfateuse = 2;
		soldier.sprite = gun;
		soldier.spriteCollider = hitSprite;
		soldier.bocheSound = new[] { Sound("cri1"), Sound("cri2") };
		// The soldier has 3 hit points and is worth 10, with startBoche as its generator.
		mortal(boche, startBoche, 3, 10).hitByForce = true;
		Body(boche, true, 5);
		Sphere(boche, 1);
		Prefab(boche);

		GameObject tank = Make("tank", 0, 2, 0);
		var tankAi = Add<tankScript>(tank);
		tankAi.model = Make("tourelle", 0, 3, 0, tank);
		// The tank's rockets fly above the player's, so that a rocket fired back at it meets none.
		tankAi.posLauncher = Make("posLauncher", 0, 8, 3.5f, tankAi.model).transform;
		tankAi.animatedModel = Make("chenilles", 0, 1, 0, tank);
		var tracks = Add<Animation>(tankAi.animatedModel);
		Host.AddClips(tracks, "roule");
		tracks.Play();
		tankAi.modelSpeed = 8;
		tankAi.way = wayTank;
		tankAi.stopTime = 3;
		tankAi.exitWay1 = exitTank1;
		tankAi.exitWay2 = exitTank2;
		tankAi.sprite = gun;
		tankAi.cam = laCamera;
		tankAi.rocket = rocketEnnemi;
		tankAi.initialSpeedRocket = 40;
		tankAi.particule = particule;
		mortal(tank, startCaisse, 20, 50);
		Body(tank, true, 5);
		Sphere(tank, 2);
		Prefab(tank);

		GameObject camion = Make("camion", 0, 2, 0);
		var truck = Add<camionScript>(camion);
		truck.startPointUnit = Make("startPointUnit", 0, 2, 0, camion);
		// The truck carries its own soldier spawner, built switched off, that drops at most 4
		// soldiers every 2 at "descente", 5 behind the truck.
		Spawner(truck.startPointUnit, boche, "boche", 2, 4, Make("descente", 0, 1, -5, camion).transform).activate = false;
		truck.modelSpeed = 12;
		truck.way = wayCamion;
		truck.stopTime = 6;
		truck.exitWay1 = exitCamion1;
		truck.exitWay2 = exitCamion2;
		truck.sprite = gun;
		mortal(camion, startCamion, 10, 30);
		Body(camion, true, 5);
		Sphere(camion, 2);
		Prefab(camion);

		GameObject megaRocket = Make("megaRocket", 0, 0, 0);
		var homing = Add<megaRocketScript>(megaRocket);
		homing.speed = 30;
		// The rocket homes on the player's hit target at a speed of 30.
		homing.way = hitSprite.transform;
		homing.fumee = Make("fumee", 0, 0, -1, megaRocket);
		homing.explode = explosion;
		homing.hitSprite = hitSprite;
		Body(megaRocket, false, 0);
		Sphere(megaRocket, 1);
		Prefab(megaRocket);

		GameObject avion = Make("avion", 0, 45, 0);
		var plane = Add<avionScript>(avion);
		plane.modelSpeed = 40;
		plane.way = wayAvion;
		plane.stopTime = 0;
		plane.exitWay1 = exitAvion1;
		plane.exitWay2 = exitAvion2;
		plane.sprite = gun;
		plane.helice = Make("helice", 0, 45, 3, avion);
		plane.sonMoteur = Sound("moteur");
		plane.fumee = Make("fumee", 0, 45, -3, avion);
		plane.rocket = megaRocket;
		plane.gfxRocket = Make("gfxRocket", 0, 43, 0, avion);
		mortal(avion, startAvion, 5, 100);
		Body(avion, false, 0);
		Sphere(avion, 3);
		Prefab(avion);

		GameObject caisse = Make("caisse", 0, 0, 0);
		var crate = Add<caisseScript>(caisse);
		crate.dieTimer = 8;
		crate.explode = explosion;
		// The crate takes 1 hit, is worth 0 and may drop one of four item prefabs, each with a
		// timerDestroy of 1.5.
		mortal(caisse, startCaisse, 1, 0).options = new[] { "itemBalle", "itemGrenade", "itemRocket", "itemVie" }.Select(name =>
		{
			GameObject item = Make(name, 0, 0, 0);
			Add<itemScript>(item).timerDestroy = 1.5f;
			return Prefab(item);
		}).ToArray();
		Body(caisse, true, 1);
		Box(caisse, 2, 2, 2);
		Prefab(caisse);

		GameObject points = Make("startPointsBoche", 1000, 1, 175);
		Add<drawStartPoint>(points);
		// Soldiers come from three points spread across x 950 to 1050, with a timer of 5, at most
		// 40 of them and packs of 2.
		var soldiers = Spawner(startBoche, boche, "boche", 5, 40,
			Make("start1", 950, 1, 175, points).transform, Make("start2", 1000, 1, 185, points).transform, Make("start3", 1050, 1, 175, points).transform);
		soldiers.packSize = 2;
		soldiers.randomGeneration = 3;
		soldiers.packTimer = 0.5f;

		GameObject tanks = Make("tankGenerator", 1050, 2, 180);
		var tankSpawner = Add<tankGenerator>(tanks);
		tankSpawner.tank = tank;
		tankSpawner.timer = 30;
		var planes = Spawner(startAvion, avion, "avion", 20, 10,
			Make("startAvion1", 950, 45, 550, startAvion).transform, Make("startAvion2", 1050, 45, 550, startAvion).transform);
		// Turned 180 degrees about y, planes starting at z 550 face -z, toward the player at z 30.
		foreach (Transform point in planes.startPoint)
			point.rotation = Quaternion.Euler(0, 180, 0);
		var crates = Add<caisseGenerator>(startCaisse);
		crates.caisse = caisse;
		crates.randomTime = 3;
		Spawner(startCamion, camion, "camion", 25, 10,
			Make("startCamion1", 930, 2, 300, startCamion).transform, Make("startCamion2", 1080, 2, 300, startCamion).transform);
		GameObject bocheGen = Make("bocheGenerator", 1060, 1, 160);
		var bocheSpawner = Add<bocheGenerator>(bocheGen);
		bocheSpawner.boche = boche;
		bocheSpawner.timer = 6;

		// MainScript lives on the gun and starts with 500 bullets, 20 grenades and 20 rockets.
		var main = Add<MainScript>(gun);
		main.posLauncher = launcher.transform;
		main.canonSulfateuse = barrel;
		main.projectile = balle;
		main.grenade = grenade;
		main.rocket = rocket;
		main.particule = particule;
		main.laCamera = laCamera;
		main.myHit = hitSprite;
		main.startBoche = startBoche;
		main.optionGenerator = startCaisse;
		// The black fade starts fully transparent and disabled.
		main.fonduNoir = Overlay("fonduNoir", new Color(0, 0, 0, 0), false);
		main.musique = Sound("musique");
		main.nbBalle = 500;
		main.nbGrenade = 20;
		main.nbRocket = 20;
		main.initialSpeedGrenade = 30;
		main.initialSpeedRocket = 50;
		main.training = training;
		// All five generator objects are built inactive; startBoche is not among them, so the
		// soldiers' spawner on it stays active.
		main.allGenerator = new[] { tanks, startAvion, startCaisse, startCamion, bocheGen };
		foreach (GameObject generator in main.allGenerator)
			generator.active = false;
	}
}
