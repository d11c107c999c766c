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
		// The texture starts fully transparent so the first frame does not flash before the
		// fade-in.
		int num = 0;
		Color color = this.guiTexture.color;
		float single = (float)num;
		color.a = single;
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
			// The texture is stretched to the screen every frame so it keeps up with resolution
			// changes.
			int width = Screen.width;
			Rect pixelInset = this.guiTexture.pixelInset;
			pixelInset.width = (float)width;
			this.guiTexture.pixelInset = pixelInset;
			int height = Screen.height;
			Rect rect1 = this.guiTexture.pixelInset;
			rect1.height = (float)height;
			this.guiTexture.pixelInset = rect1;
			if (!this.appear)
			{
				if (Time.time - this.currentTime >= (float)this.timerFondu)
				{
					this.appear = true;
					int num2 = 1;
					Color color = this.guiTexture.color;
					float single = (float)num2;
					color.a = single;
					this.guiTexture.color = color;
					this.currentTime = Time.time;
				}
				else
				{
					// Alpha rises linearly over timerFondu seconds. Example: 1 second into a
					// 2-second fade gives alpha 0.5.
					float single2 = (Time.time - this.currentTime) / (float)this.timerFondu;
					Color color2 = this.guiTexture.color;
					color2.a = single2;
					this.guiTexture.color = color2;
				}
			}
			else
			{
				// The texture holds at full alpha for timeVisible seconds, then fades out over
				// timerFondu seconds.
				if (Time.time - this.currentTime >= (float)this.timeVisible && !this.disappear)
				{
					this.disappear = true;
					this.currentTime = Time.time;
				}
				if (this.disappear)
				{
					if (Time.time - this.currentTime < (float)this.timerFondu)
					{
						float single4 = 1 - (Time.time - this.currentTime) / (float)this.timerFondu;
						Color color4 = this.guiTexture.color;
						color4.a = single4;
						this.guiTexture.color = color4;
					}
					else
					{
						int num3 = 0;
						Color color6 = this.guiTexture.color;
						float single6 = (float)num3;
						color6.a = single6;
						this.guiTexture.color = color6;
						this.currentTime = Time.time;
						this.end = true;
					}
				}
			}
		}
		else
		{
			// The level loads on the frame after alpha reaches 0. It is requested again on every
			// later frame until the scene changes.
			Application.LoadLevel(this.link);
		}
	}
}
