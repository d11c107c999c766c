/*
 * Flies a plane to a waypoint, then picks one of two exit waypoints at random and can drop one
 * rocket after waiting there. Each frame it spins the propeller. While the destroyObjet in its
 * children has hp left, it steers toward currentWay and moves forward at speed. Once hp is gone it
 * shows smoke and drifts on at reduced speed without steering.
 */
using System;
using UnityEngine;

[Serializable]
public class avionScript : MonoBehaviour
{
	public float modelSpeed;

	private float speed;

	public UnityEngine.Transform way;

	public int stopTime;

	private float getTime;

	public UnityEngine.Transform exitWay1;

	public UnityEngine.Transform exitWay2;

	private bool arrived;

	private UnityEngine.Transform currentWay;

	private float randPosWay;

	public GameObject sprite;

	public GameObject helice;

	public AudioClip sonMoteur;

	private AudioSource bruitage = null;

	public GameObject fumee;

	private destroyObjet myHP;

	public int initialSpeedRocket;

	public GameObject rocket;

	public GameObject gfxRocket;

	public virtual void Awake()
	{
		fumee.active = false;
		bruitage = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		bruitage.loop = true;
		bruitage.rolloffFactor = 0.02f;
		bruitage.playOnAwake = false;
		bruitage.clip = sonMoteur;
		bruitage.pitch = 1f;
		bruitage.volume = 1.5f;
	}

	public virtual void Start()
	{
		myHP = (destroyObjet)gameObject.GetComponentInChildren(typeof(destroyObjet));
		bruitage.Play();
		randPosWay = UnityEngine.Random.Range(1, 80);
		currentWay = way;
		speed = modelSpeed;
	}

	public virtual void Update()
	{
		helice.transform.Rotate((Vector3.forward) * (Time.deltaTime * 2000));
		if (myHP.hp > 0)
		{
			Vector3 position = way.position;
			int distance = checked((int)Vector3.Distance(position, transform.position));
			// Distance is always measured to way, not currentWay, and truncated to an int.
			if (distance < 100)
			{
				if (currentWay == way)
				{
					getTime = Time.time;
					arrived = true;
					// Integer Random.Range excludes the upper bound, so this yields 1 or 2.
					int chooseWay = UnityEngine.Random.Range(1, 3);
					if (chooseWay == 1)
					{
						currentWay = exitWay1;
					}
					else if (chooseWay == 2)
					{
						currentWay = exitWay2;
					}
				}
			}
			else
			{
				arrived = false;
			}
			// Leaving the 100-unit range clears arrived, so the rocket fires only if the plane is
			// still near way stopTime seconds after arriving, and at most once.
			if (arrived && Time.time - getTime > stopTime)
			{
				rocketLaunch();
				randPosWay = 0;
				arrived = false;
			}
			rotateMe();
			transform.Translate((Vector3.forward) * Time.deltaTime * speed);
		}
		else
		{
			fumee.active = true;
			transform.Translate((Vector3.forward) * Time.deltaTime * (speed / 1.4f));
		}
	}

	public virtual void rotateMe()
	{
		Quaternion target = Quaternion.LookRotation(currentWay.position - transform.position);
		// A factor of deltaTime × 1.1 eases the heading toward the target rather than snapping to
		// it.
		transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * 1.1f);
	}

	public virtual void rocketLaunch()
	{
		// Removes the rocket graphic on the plane and spawns the real rocket eight units below.
		Destroy(gfxRocket);
		Vector3 position = transform.position;
		position.y = position.y - 8;
		Instantiate(rocket, position, transform.rotation);
	}

	public virtual void Main()
	{
	}
}
