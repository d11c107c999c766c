/*
 * Destroys the bullet after timeOut seconds, or sooner at its first collision, where explosion
 * spawns with its up axis along the surface normal.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class balleScript : MonoBehaviour
{
	public GameObject smoke;

	public GameObject explosion;

	private GameObject fumee;

	public float timeOut = 3f;

	public virtual void Start()
	{
		Invoke("Kill", timeOut);
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		ContactPoint contactPoint = collision.contacts[0];
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contactPoint.normal);
		Instantiate(explosion, contactPoint.point, rotation);
		Kill();
	}

	public virtual void Kill()
	{
		Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
