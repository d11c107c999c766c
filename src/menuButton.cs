/*
 * Draws an OnGUI button image that swaps to overTexture under the mouse and, on left-button
 * release, loads a scene named by lien; "level" and "retourIntro" first destroy a player object
 * and load fixed scenes.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class menuButton : MonoBehaviour
{
	public Texture2D normalTexture;

	public Texture2D overTexture;

	public float xPosition;

	public float yPosition;

	public int textureWidth;

	public int textureHeight;

	public string lien;

	private Vector2 correctedMousePosition;

	public menuButton()
	{
		this.lien = "lien";
	}

	public virtual void Main()
	{
	}

	public virtual void OnGUI()
	{
		// Input.mousePosition counts y from the bottom of the screen and GUI rects count from the
		// top, so y is flipped before the hit test.
		this.correctedMousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		if (!new Rect(this.xPosition, this.yPosition, this.textureWidth, this.textureHeight).Contains(this.correctedMousePosition))
		{
			GUI.DrawTexture(new Rect(this.xPosition, this.yPosition, this.textureWidth, this.textureHeight), this.normalTexture);
		}
		else
		{
			GUI.DrawTexture(new Rect(this.xPosition, this.yPosition, this.textureWidth, this.textureHeight), this.overTexture);
			if (Input.GetMouseButtonUp(0) && this.lien != string.Empty)
			{
				if (this.lien != "level")
				{
					if (this.lien != "retourIntro")
					{
						Application.LoadLevel(this.lien);
					}
					else
					{
						UnityEngine.Object.Destroy(GameObject.Find("player"));
						Application.LoadLevel("intro");
					}
				}
				else
				{
					UnityEngine.Object.Destroy(GameObject.Find("playerIntro"));
					Application.LoadLevel("level");
				}
			}
		}
	}
}
