/*
 * Spawns a tank prefab named "tank" at this object's position every timer seconds (10 by default);
 * lastTank starts at -10 so the first one appears almost at once.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class tankGenerator : MonoBehaviour
{
	public GameObject tank;

	private float lastTank;

	public int timer;

	public tankGenerator()
	{
		this.lastTank = 10f * -1;
		this.timer = 10;
	}

	public virtual void generateTank()
	{
		GameObject clone = (GameObject)UnityEngine.Object.Instantiate(this.tank, transform.position, transform.rotation);
		clone.name = "tank";
	}

	public virtual void Main()
	{
	}

	public virtual void Update()
	{
		if (Time.time > this.timer + this.lastTank)
		{
			this.generateTank();
			this.lastTank = Time.time;
		}
	}
}
