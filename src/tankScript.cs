/*
 * Drives an enemy tank to a waypoint, holds it there to turn its model toward the camera and fire
 * rockets, then sends it on to one of two exit waypoints. Update chooses between these phases with
 * the arrived flag and the time stored in getTime, while rotateMe and the rigidbody velocity do
 * the driving.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class tankScript : MonoBehaviour
{
	public GameObject model;

	public GameObject animatedModel;

	public float modelSpeed;

	private float speed;

	public Transform way;

	public int stopTime;

	private float getTime;

	public Transform exitWay1;

	public Transform exitWay2;

	private bool arrived;

	private Transform currentWay;

	private float randPosWay;

	public GameObject sprite;

	public GameObject cam;

	public Rigidbody rocket;

	public Transform posLauncher;

	private float lastShot;

	public int reloadTimeRocket;

	public float initialSpeedRocket;

	public GameObject particule;

	private MainScript getGameTime;

	public tankScript()
	{
		this.lastShot = 10f * -1;
		this.reloadTimeRocket = 1;
		this.initialSpeedRocket = 20f;
	}

	public virtual void faceMe()
	{
		Vector3 dir = this.cam.transform.position - this.model.transform.position;
		dir.y = 0;
		// Only yaw is kept: dir is flattened, and the euler angles are rebuilt with zero pitch and
		// roll.
		this.model.transform.rotation = Quaternion.Slerp(this.model.transform.rotation, Quaternion.LookRotation(dir), Time.deltaTime * 8);
		this.model.transform.eulerAngles = new Vector3(0, this.model.transform.eulerAngles.y, 0);
	}

	public virtual void Main()
	{
	}

	public virtual void rocketLaunch()
	{
		// reloadTimeRocket limits shots to one per that many seconds, and lastShot starting at -10
		// lets the first shot go at once.
		if (Time.time > this.reloadTimeRocket + this.lastShot)
		{
			Rigidbody clone = (Rigidbody)UnityEngine.Object.Instantiate(this.rocket, this.posLauncher.position, this.posLauncher.rotation);
			clone.name = "rocket_ennemi";
			clone.velocity = this.posLauncher.TransformDirection(new Vector3(0, 0, this.initialSpeedRocket));
			this.lastShot = Time.time;
			UnityEngine.Object.Instantiate(this.particule, this.posLauncher.position, this.posLauncher.rotation);
		}
	}

	public virtual void rotateMe()
	{
		Vector3 target = this.currentWay.position;
		target.x = target.x + this.randPosWay;
		Vector3 dir = target - this.transform.position;
		dir.y = 0;
		this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(dir), 4 * Time.deltaTime);
		this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0);
	}

	public virtual void Start()
	{
		this.getGameTime = (MainScript)this.sprite.GetComponent(typeof(MainScript));
		// The integer Range gives a whole offset from 1 to 79 added to the waypoint x, so tanks
		// stop at different spots.
		this.randPosWay = UnityEngine.Random.Range(1, 80);
		this.currentWay = this.way;
		this.speed = this.modelSpeed;
		// Speed grows by one per whole minute of MainScript.totalSeconde and is capped at 16;
		// modelSpeed 8 after 150 seconds gives 10.
		int temps = (int)(MainScript.totalSeconde / 60);
		this.speed = this.speed + temps;
		if (this.speed > 16)
		{
			this.speed = 16;
		}
	}

	public virtual void Update()
	{
		Vector3 target = this.way.position;
		target.x = target.x + this.randPosWay;
		// The distance is truncated to an int, so the tank counts as arrived within just under 5
		// units of the offset waypoint, and only while it is still heading to way.
		if ((int)Vector3.Distance(target, this.transform.position) >= 5)
		{
			this.arrived = false;
		}
		else if (this.currentWay == this.way)
		{
			this.animatedModel.animation.Stop();
			this.getTime = Time.time;
			this.arrived = true;
			int chooseWay = UnityEngine.Random.Range(1, 3);
			if (chooseWay == 1)
			{
				this.currentWay = this.exitWay1;
			}
			else if (chooseWay == 2)
			{
				this.currentWay = this.exitWay2;
			}
		}
		if (this.arrived)
		{
			if (Time.time - this.getTime > 1)
			{
				this.rocketLaunch();
			}
			if (Time.time - this.getTime <= this.stopTime)
			{
				this.faceMe();
			}
			else
			{
				this.animatedModel.animation.Play();
				// Clearing the offset makes rotateMe aim at the exit waypoint itself.
				this.randPosWay = 0;
				this.arrived = false;
			}
		}
		if (!this.arrived)
		{
			this.rotateMe();
			// Velocity is set along the tank's forward at speed, keeping the current vertical
			// velocity.
			this.rigidbody.velocity = this.transform.TransformDirection(new Vector3(0, this.rigidbody.velocity.y, this.speed));
		}
	}
}
