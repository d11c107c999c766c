/*
 * Spawns a copy of boche here every timer seconds; lastBoche starting at -10 makes the first spawn
 * happen on the first frame.
 */
using System;
using UnityEngine;

[Serializable]
public class bocheGenerator : MonoBehaviour
{
	public GameObject boche;

	private float lastBoche = 10 * -1;

	public int timer = 3;

	public virtual void generateBoche()
	{
		GameObject clone = (GameObject)Instantiate(boche, transform.position, transform.rotation);
		clone.name = "boche";
	}

	public virtual void Update()
	{
		if (Time.time > timer + lastBoche)
		{
			generateBoche();
			lastBoche = Time.time;
		}
	}

	public virtual void Main()
	{
	}
}
