/*
 * A rocket that lasts at most timeOut seconds (3 by default): Start schedules Kill by name, and
 * any earlier collision spawns the explosion at the first contact point and destroys the rocket.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class rocketScript : MonoBehaviour
{
	public GameObject smoke;

	public GameObject explosion;

	private GameObject fumee;

	public float timeOut;

	public rocketScript()
	{
		this.timeOut = 3f;
	}

	public virtual void Main()
	{
	}

	public virtual void Kill()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		ContactPoint contact = collision.contacts[0];
		UnityEngine.Object.Instantiate(this.explosion, contact.point, Quaternion.identity);
		this.Kill();
	}

	public virtual void Start()
	{
		this.Invoke("Kill", this.timeOut);
	}
}
