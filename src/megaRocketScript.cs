/*
 * A homing rocket: each frame it turns toward the way transform and flies forward at speed, with
 * gravity turned off in Start. It is destroyed when it falls below y -4 or when it hits an object
 * named "hitSprite", where it spawns the explode effect.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class megaRocketScript : MonoBehaviour
{
	public float speed;

	public Transform way;

	public GameObject fumee;

	public GameObject explode;

	public GameObject hitSprite;

	private hpScript spriteHP;

	public megaRocketScript()
	{
	}

	public virtual void Awake()
	{
		this.spriteHP = (hpScript)this.hitSprite.GetComponent(typeof(hpScript));
		this.fumee.active = true;
		this.gameObject.name = "mega_rocket";
	}

	public virtual void Main()
	{
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.name == "hitSprite")
		{
			ContactPoint contact = collision.contacts[0];
			// The effect's up axis is aligned with the surface normal at the first contact point.
			Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
			UnityEngine.Object.Instantiate(this.explode, contact.point, rotation);
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public virtual void rotateMe()
	{
		Quaternion target = Quaternion.LookRotation(this.way.position - transform.position);
		// The Slerp factor of 1.1 times deltaTime limits how sharply it can turn.
		transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * 1.1f);
	}

	public virtual void Start()
	{
		this.rigidbody.useGravity = false;
	}

	public virtual void Update()
	{
		this.rotateMe();
		transform.Translate(Vector3.forward * Time.deltaTime * this.speed);
		if (transform.position.y < -4)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
}
