/*
 * Spawns copies of objet at a randomly chosen start point while activate is set and genrationMax
 * is above zero. With packSize zero or less, it spawns one clone every timer seconds. Otherwise it
 * spawns packs of packSize plus a random extra, packTimer seconds apart from one point, then waits
 * timer plus a random delay. The static nb_object, shared by every instance, counts spawns and is
 * lowered by updateObjet; pack spawning pauses while it has reached maxObject.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class startPointScript : MonoBehaviour
{
	public bool activate;

	public GameObject objet;

	public string nomObjet;

	public static int nb_object;

	public static int maxObject;

	public Transform[] startPoint;

	private float lastObjet;

	private float lastObjetPack;

	public int genrationMax;

	public int timer;

	public float packTimer;

	public int packSize;

	private int currentPackSize;

	public int randPack;

	private int rand;

	private int randomPack;

	public int randomGeneration;

	private int randTimerGeneration;

	public startPointScript()
	{
		this.nomObjet = "nom";
		// Starting at -10 lets the first spawn happen as soon as Update runs, since timer 3 plus
		// -10 is already in the past.
		this.lastObjet = 10f * -1;
		this.lastObjetPack = 10f * -1;
		this.timer = 3;
		this.packTimer = 0.3f;
		this.currentPackSize = 0;
		this.randPack = 2;
		this.randomGeneration = 0;
	}

	static startPointScript()
	{
		startPointScript.nb_object = 0;
		startPointScript.maxObject = 40;
	}

	public virtual void generateObjet()
	{
		Transform point = this.startPoint[RuntimeServices.NormalizeArrayIndex(this.startPoint, this.rand)];
		GameObject clone = (GameObject)UnityEngine.Object.Instantiate(this.objet, point.position, point.rotation);
		clone.name = this.nomObjet;
		startPointScript.nb_object = startPointScript.nb_object + 1;
		this.genrationMax = this.genrationMax - 1;
	}

	public virtual void Main()
	{
	}

	public virtual void OnGUI()
	{
	}

	public virtual void Update()
	{
		if (Time.time > (this.timer + this.randTimerGeneration) + this.lastObjet && this.genrationMax > 0 && this.activate)
		{
			if (this.packSize <= 0)
			{
				this.rand = UnityEngine.Random.Range(0, this.startPoint.Length);
				this.generateObjet();
				this.lastObjet = Time.time;
			}
			else if (startPointScript.nb_object < startPointScript.maxObject && Time.time > this.packTimer + this.lastObjetPack)
			{
				if (this.currentPackSize == 0)
				{
					this.rand = UnityEngine.Random.Range(0, this.startPoint.Length);
					this.randomPack = UnityEngine.Random.Range(0, this.randPack);
				}
				// With packSize 3 and randomPack 1, four clones are spawned, then the next
				// eligible tick ends the pack and picks a new random delay.
				if (this.currentPackSize >= this.packSize + this.randomPack)
				{
					this.randTimerGeneration = UnityEngine.Random.Range(0, this.randomGeneration);
					this.currentPackSize = 0;
					this.lastObjet = Time.time;
				}
				else
				{
					this.generateObjet();
					this.currentPackSize = this.currentPackSize + 1;
					this.lastObjetPack = Time.time;
				}
			}
		}
	}

	public virtual void updateObjet()
	{
		startPointScript.nb_object = startPointScript.nb_object - 1;
	}
}
