/*
 * A 3D menu item: while the mouse ray hits its collider, it slides forward in local z, and a
 * left-button release acts on link. The values highscore, goMenu and goInfo switch panels on the
 * camera object in this scene, and an empty link does nothing. Any other value is loaded as a
 * scene name, or the training scene is loaded when trainingMode is set.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class menu : MonoBehaviour
{
	public string link;

	public float speed;

	public int maxRoll;

	private int roll;

	private listHighscore goHighscore;

	private playButton goPlayInfo;

	public static bool trainingMode;

	public GameObject cam;

	public menu()
	{
		this.link = string.Empty;
	}

	public virtual void Start()
	{
		Screen.showCursor = true;
		this.goHighscore = (listHighscore)this.cam.GetComponent(typeof(listHighscore));
		this.goPlayInfo = (playButton)this.cam.GetComponent(typeof(playButton));
	}

	public virtual void Main()
	{
	}

	public virtual void Update()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit raycastHit = new RaycastHit();
		if (this.collider.Raycast(ray, out raycastHit, 100f))
		{
			// roll counts the steps taken, so with maxRoll 5 and speed 0.1 the item moves up to
			// 0.5 forward and steps back one per frame once the mouse leaves.
			if (this.roll < this.maxRoll)
			{
				Vector3 position = this.transform.localPosition;
				position.z = position.z + this.speed;
				this.transform.localPosition = position;
				this.roll = this.roll + 1;
			}
			if (Input.GetMouseButtonUp(0))
			{
				Debug.Log(this.link);
				if (!(this.link != string.Empty) || !(this.link != "highscore") || !(this.link != "goMenu") || !(this.link != "goInfo"))
				{
					if (this.link == "highscore")
					{
						this.goHighscore.enabled = true;
					}
					else if (this.link == "goMenu")
					{
						listHighscore.goMenu = true;
					}
					else if (this.link == "goInfo")
					{
						// The info panel opens only when listHighscore has left the camera at its
						// home x of 1037.715.
						if (this.cam.transform.position.x == 1037.715f)
						{
							Debug.Log("ici");
							if (this.gameObject.name == "training2")
							{
								GameObject play2 = GameObject.Find("PLAY2");
								menu playMenu = (menu)play2.GetComponent(typeof(menu));
								menu.trainingMode = true;
							}
							this.goPlayInfo.enabled = true;
						}
					}
				}
				else if (!menu.trainingMode)
				{
					Application.LoadLevel(this.link);
				}
				else
				{
					menu.trainingMode = false;
					Application.LoadLevel("canonGameTraining");
				}
			}
		}
		else if (this.roll > 0)
		{
			Vector3 position = this.transform.localPosition;
			position.z = position.z - this.speed;
			this.transform.localPosition = position;
			this.roll = this.roll - 1;
		}
	}
}
