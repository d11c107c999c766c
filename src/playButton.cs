/*
 * Eases the camera object 8.285 units right when enabled, each frame covering dist/speedCam of the
 * gap. Within 0.01, it snaps x to 1046, shows the GUI texture of the object named "aide" and stops
 * moving.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class playButton : MonoBehaviour
{
	private Vector2 scrollPosition;

	private bool getIt;

	public float speedCam;

	public GameObject titre;

	private bool arrived;

	private Vector3 point;

	private Vector3 point2;

	private float dist;

	public playButton()
	{
	}

	public virtual void Main()
	{
	}

	public virtual void OnGUI()
	{
	}

	public virtual void Start()
	{
		this.point2 = transform.position;
		this.point = transform.position;
		this.point.x = this.point.x + 8.285f;
	}

	public virtual void Update()
	{
		if (!this.arrived)
		{
			this.dist = Vector3.Distance(this.point, transform.position);
			Debug.Log(this.dist);
			if (this.dist <= 0.01f)
			{
				Vector3 position = transform.position;
				position.x = 1046;
				transform.position = position;
				GameObject.Find("aide").guiTexture.enabled = true;
				this.arrived = true;
			}
			else
			{
				// The titre object stays hidden while the camera is travelling.
				this.titre.active = false;
				Vector3 position = transform.position;
				position.x = position.x + (this.dist / this.speedCam);
				transform.position = position;
			}
		}
	}
}
