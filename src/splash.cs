/*
 * Fades a full-screen GUI texture in over timerFondu seconds, holds it for timeVisible seconds,
 * fades it out over timerFondu seconds and then loads the scene named link. currentTime is reset
 * at each phase change, so every phase is measured from its own start.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class splash : MonoBehaviour
{
	public int timerFondu;

	public int timeVisible;

	public float currentTime;

	private bool appear;

	private bool disappear;

	private bool end;

	public string link;

	public splash()
	{
		this.timerFondu = 2;
		this.link = string.Empty;
	}

	public virtual void Awake()
	{
		Color color = this.guiTexture.color;
		color.a = 0;
		this.guiTexture.color = color;
	}

	public virtual void Main()
	{
	}

	public virtual void Start()
	{
		this.currentTime = Time.time;
	}

	public virtual void Update()
	{
		if (!this.end)
		{
			Rect pixelInset = this.guiTexture.pixelInset;
			// Resizing every frame keeps the image covering the screen if the screen size changes.
			pixelInset.width = Screen.width;
			pixelInset.height = Screen.height;
			this.guiTexture.pixelInset = pixelInset;
			if (!this.appear)
			{
				if (Time.time - this.currentTime >= this.timerFondu)
				{
					this.appear = true;
					Color color = this.guiTexture.color;
					color.a = 1;
					this.guiTexture.color = color;
					this.currentTime = Time.time;
				}
				else
				{
					Color color = this.guiTexture.color;
					// With timerFondu 2, one second in gives alpha 0.5.
					color.a = (Time.time - this.currentTime) / this.timerFondu;
					this.guiTexture.color = color;
				}
			}
			else
			{
				if (Time.time - this.currentTime >= this.timeVisible && !this.disappear)
				{
					this.disappear = true;
					this.currentTime = Time.time;
				}
				if (this.disappear)
				{
					if (Time.time - this.currentTime < this.timerFondu)
					{
						Color color = this.guiTexture.color;
						color.a = 1 - (Time.time - this.currentTime) / this.timerFondu;
						this.guiTexture.color = color;
					}
					else
					{
						Color color = this.guiTexture.color;
						color.a = 0;
						this.guiTexture.color = color;
						this.currentTime = Time.time;
						this.end = true;
					}
				}
			}
		}
		else
		{
			// LoadLevel is called on every frame after the fade ends until the new scene takes
			// over.
			Application.LoadLevel(this.link);
		}
	}
}
