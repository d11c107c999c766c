/*
 * Runs the player's weapons, ammo counters, match timer and game-over fade. Start copies the
 * per-scene counts into static counters, which the set and get methods change and OnGUI prints.
 * While the static hpScript.hp stays above zero, Update advances the timer, turns on generators at
 * set seconds and maps the mouse and the keys to the weapons. The grenade, the rocket and both gun
 * routines share one lastShot time, so any shot delays all the others. Once hp is gone it tilts
 * the camera, fades a black texture in over timerFondu seconds, then loads another scene.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MainScript : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by every instance and keeps its value across scene loads; Start
	/// overwrites it with nbBalle.
	/// </summary>
	public static int ammoCount = 500;

	public static int grenadeCount = 50;

	public static int rocketCount = 30;

	public UnityEngine.Rigidbody projectile;

	public UnityEngine.Rigidbody grenade;

	public UnityEngine.Rigidbody rocket;

	public UnityEngine.Transform posLauncher;

	public GameObject particule;

	public GameObject canonSulfateuse;

	public float reloadTimeGrenade = 1f;

	public float reloadTimeRocket = 1f;

	public float reloadTimeSulfateuse = 0.1f;

	public float initialSpeedGrenade = 20f;

	public float initialSpeedRocket = 20f;

	public float initialSpeed = 20f;

	public float reloadTime = 0.5f;

	public int nbBalle;

	public int nbGrenade;

	public int nbRocket;

	public bool training;

	/// <summary>
	/// Flips between 0 and 1 each frame of rapid fire to shake the gun along local z.
	/// </summary>
	private int tremblement;

	/// <summary>
	/// Starts ten seconds in the past so the first shot of any weapon passes its reload check at
	/// once.
	/// </summary>
	private float lastShot = 10 * -1;

	public GameObject laCamera;

	public GameObject optionGenerator;

	public static float puissanceTir = 1f;

	private bool rapidFire;

	private int startTime;

	private int minutes;

	private int secondes;

	private string strSeconde = string.Empty;

	public static float totalSeconde;

	private AudioSource music = null;

	public AudioClip musique = null;

	public GameObject myHit;

	private hpScript myHP;

	public static float puissanceGrenade = 7f;

	public static float puissanceRocket = 50f;

	private startPointScript startPoint;

	public GameObject startBoche;

	public GameObject[] allGenerator;

	public int timerFondu = 3;

	public int timeVisible;

	public float currentTimeFondu;

	public GUITexture fonduNoir;

	private bool endGame;

	public virtual void Awake()
	{
		// The music source is created at runtime; rolloffFactor 0 keeps its volume from falling
		// off with distance.
		music = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		music.loop = true;
		music.playOnAwake = true;
		music.minVolume = 0;
		music.maxVolume = 5;
		music.clip = musique;
		music.rolloffFactor = 0;
		music.volume = 0.1f;
		music.Play();
	}

	public virtual void Start()
	{
		ammoCount = nbBalle;
		grenadeCount = nbGrenade;
		rocketCount = nbRocket;
		totalSeconde = 0;
		myHP = (hpScript)myHit.GetComponent(typeof(hpScript));
		startPoint = (startPointScript)startBoche.GetComponent(typeof(startPointScript));
		// Static values persist across scene loads, so this counter is reset on each start.
		startPointScript.nb_object = 0;
		// Truncated to whole seconds, so the timer starts a fraction above zero: at Time.time 3.7,
		// startTime is 3 and totalSeconde starts at 0.7.
		startTime = checked((int)Time.time);
	}

	public virtual void setBalle(int n)
	{
		// A negative n spends ammo; checked makes overflow throw instead of wrapping.
		ammoCount = checked(ammoCount + n);
	}

	public virtual void setGrenade(int n)
	{
		grenadeCount = checked(grenadeCount + n);
	}

	public virtual void setRocket(int n)
	{
		rocketCount = checked(rocketCount + n);
	}

	public virtual int getBalle()
	{
		return ammoCount;
	}

	public virtual int getGrenade()
	{
		return grenadeCount;
	}

	public virtual int getRocket()
	{
		return rocketCount;
	}

	public virtual void Fire()
	{
		UnityEngine.Ray ray;
		RaycastHit raycastHit;
		// With reloadTime 0.5 and a shot at 4.0, the next shot can come only after 4.5.
		if (Time.time > reloadTime + lastShot && ammoCount > 0)
		{
			ray = laCamera.camera.ScreenPointToRay(Input.mousePosition);
			raycastHit = default(RaycastHit);
			// Traces 600 units from the launcher along the mouse ray's direction; a projectile
			// spawns only at a hit, but a miss still costs a round and shows the flash.
			if (!Physics.Linecast(posLauncher.position, posLauncher.position + ray.direction * 600, out raycastHit))
			{
			}
			else
			{
				UnityEngine.Rigidbody clone = (UnityEngine.Rigidbody)Instantiate(projectile, raycastHit.point, transform.rotation);
				clone.name = "missile";
			}
			lastShot = Time.time;
			ammoCount = checked(ammoCount - 1);
			Instantiate(particule, posLauncher.position, posLauncher.rotation);
		}
	}

	public virtual void grenadeLaunch()
	{
		if (Time.time > reloadTimeGrenade + lastShot && grenadeCount > 0)
		{
			UnityEngine.Rigidbody clone = (UnityEngine.Rigidbody)Instantiate(grenade, posLauncher.position, transform.rotation);
			clone.name = "grenade";
			// The speed points along the launcher's local up axis, turned into world space.
			clone.velocity = transform.TransformDirection(new Vector3(0, initialSpeedGrenade, 0));
			lastShot = Time.time;
			grenadeCount = checked(grenadeCount - 1);
			Instantiate(particule, posLauncher.position, posLauncher.rotation);
		}
	}

	public virtual void rocketLaunch()
	{
		if (Time.time > reloadTimeRocket + lastShot && rocketCount > 0)
		{
			UnityEngine.Rigidbody clone = (UnityEngine.Rigidbody)Instantiate(rocket, posLauncher.position, posLauncher.rotation);
			clone.name = "rocket";
			clone.velocity = transform.TransformDirection(new Vector3(0, initialSpeedRocket, 0));
			lastShot = Time.time;
			rocketCount = checked(rocketCount - 1);
			Instantiate(particule, posLauncher.position, posLauncher.rotation);
		}
	}

	public virtual void sulfateuse()
	{
		// Spins the barrel at 500 degrees per second.
		canonSulfateuse.transform.Rotate((Vector3.forward) * (Time.deltaTime * 500));
		// Moving -0.015 then +0.015 on alternate frames shakes the gun with no net drift.
		if (tremblement < 1)
		{
			tremblement = checked(tremblement + 1);
			Vector3 position = transform.localPosition;
			position.z = position.z - 0.015f;
			transform.localPosition = position;
		}
		else if (tremblement == 1)
		{
			tremblement = checked(tremblement - 1);
			Vector3 position = transform.localPosition;
			position.z = position.z + 0.015f;
			transform.localPosition = position;
		}
		UnityEngine.Ray ray;
		RaycastHit raycastHit;
		// The shorter reloadTimeSulfateuse, 0.1 by default, allows about ten shots a second while
		// the button is held.
		if (Time.time > reloadTimeSulfateuse + lastShot && ammoCount > 0)
		{
			ray = laCamera.camera.ScreenPointToRay(Input.mousePosition);
			raycastHit = default(RaycastHit);
			if (!Physics.Linecast(posLauncher.position, posLauncher.position + ray.direction * 600, out raycastHit))
			{
			}
			else
			{
				UnityEngine.Rigidbody clone = (UnityEngine.Rigidbody)Instantiate(projectile, raycastHit.point, transform.rotation);
				clone.name = "missile";
			}
			Instantiate(particule, posLauncher.position, posLauncher.rotation);
			lastShot = Time.time;
			ammoCount = checked(ammoCount - 1);
		}
	}

	public virtual void Update()
	{
		if (hpScript.hp > 0)
		{
			totalSeconde = (Time.time - startTime);
			// At totalSeconde 125.4, secondes is 5 and minutes is 2.
			secondes = checked((int)(totalSeconde % 60));
			minutes = checked((int)(totalSeconde / 60 % 60));
			// These checks hold for a whole second of frames and recur each minute; allGenerator
			// needs at least five entries.
			if (secondes == 10)
			{
				allGenerator[4].active = true;
			}
			if (secondes == 20)
			{
				allGenerator[3].active = true;
				allGenerator[2].active = true;
				allGenerator[1].active = true;
				allGenerator[0].active = true;
			}
			// Pads single digits, so 7 shows as "07".
			if (secondes < 10)
			{
				strSeconde = "0" + secondes;
			}
			else
			{
				strSeconde = String.Empty + secondes;
			}
			// rapidFire latches on mouse-down and clears on mouse-up, so sulfateuse runs every
			// frame the button is held.
			if (Input.GetMouseButtonDown(0))
			{
				rapidFire = true;
			}
			else if (Input.GetMouseButtonUp(0))
			{
				rapidFire = false;
			}
			if (Input.GetKeyDown("x"))
			{
				grenadeLaunch();
			}
			if (Input.GetKeyDown("c"))
			{
				rocketLaunch();
			}
			if (rapidFire)
			{
				sulfateuse();
			}
			if (Input.GetKeyDown("m") && training)
			{
				Application.LoadLevel("intro");
			}
		}
		else
		{
			// Compares the quaternion's x component, not an angle, and tilts at 12 degrees per
			// second until it reaches 0.27.
			if (laCamera.transform.rotation.x < 0.27f)
			{
				laCamera.transform.Rotate(Vector3.right * (Time.deltaTime * 12));
			}
			// Runs once: records when the fade starts and shows the black texture.
			if (!endGame)
			{
				fonduNoir.enabled = true;
				currentTimeFondu = Time.time;
				endGame = true;
			}
			// With timerFondu 3, alpha is 0.5 at 1.5 seconds into the fade; after 3 seconds the
			// scene changes.
			if (Time.time - currentTimeFondu < timerFondu)
			{
				Color color = fonduNoir.color;
				color.a = (Time.time - currentTimeFondu) / timerFondu;
				fonduNoir.color = color;
			}
			else if (!training)
			{
				Application.LoadLevel("end");
			}
			else
			{
				Application.LoadLevel("intro");
			}
		}
	}

	public virtual void OnGUI()
	{
		// Each named HUD object must exist, or the guiText access throws.
		GameObject.Find("txtBullet").guiText.text = String.Empty + ammoCount;
		GameObject.Find("txtGrenade").guiText.text = String.Empty + grenadeCount;
		GameObject.Find("txtMissile").guiText.text = String.Empty + rocketCount;
		if (!training)
		{
			GameObject.Find("minute").guiText.text = String.Empty + minutes;
			GameObject.Find("seconde").guiText.text = String.Empty + strSeconde;
		}
		else
		{
			GameObject.Find("minute").guiText.text = String.Empty;
			GameObject.Find("seconde").guiText.text = String.Empty;
			GameObject.Find("time").guiText.text = "Press M to go back to the menu";
			// In training the timer labels are cleared and petits_point is moved off to x = -1000.
			Vector3 position = GameObject.Find("petits_point").transform.position;
			position.x = -1000;
			GameObject.Find("petits_point").transform.position = position;
		}
	}

	public virtual void Main()
	{
	}
}
