/*
 * Makes an object float upward and destroys it once timerDestroy seconds have passed since Start.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class itemScript : MonoBehaviour
{
	public float timerDestroy;

	private float getTime;

	public itemScript()
	{
	}

	public virtual void Start()
	{
		this.getTime = Time.time;
	}

	public virtual void Update()
	{
		Vector3 position = transform.position;
		// The rise is 0.2 units per frame, so its speed depends on the frame rate.
		position.y = position.y + 0.2f;
		transform.position = position;
		if (Time.time - this.getTime > this.timerDestroy)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
