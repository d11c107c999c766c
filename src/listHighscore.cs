/*
 * Slides the camera object left to a score panel, then fetches and lists high scores. Update eases
 * it toward a point set in Start. Once it arrives, OnGUI starts the getScore coroutine a single
 * time and draws the text that coroutine builds in longString. Setting the static goMenu from
 * elsewhere slides the camera back and turns this component off.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class listHighscore : MonoBehaviour
{
	private Vector2 scrollPosition;

	public GUISkin skinGui;

	private string longString;

	public string URL;

	private bool getIt;

	public float speedCam;

	public GameObject titre;

	private bool arrived;

	public static bool goMenu;

	private Vector3 point;

	private Vector3 point2;

	private float dist;

	public listHighscore()
	{
		this.longString = string.Empty;
		this.URL = "http://www.scores.example/unity/omg/arcadeload2.php";
	}

	public virtual void Start()
	{
		this.point2 = transform.position;
		this.point = transform.position;
		// point is the start shifted 17.715 units left, and point2 keeps the start for the trip
		// back.
		this.point.x = this.point.x - 17.715f;
	}

	public virtual IEnumerator getScore()
	{
		WWW www = new WWW(this.URL);
		yield return www;
		if (www.error != null)
		{
			MonoBehaviour.print(www.error);
			www.Dispose();
		}
		else
		{
			string data = string.Empty + www.data;
			// The reply is a comma-separated list of entries, each split on '-' into a time in
			// seconds and a name; for example "75-Bob" gives seconds 75, mins 1, secs 15 and the
			// text "1 : 15".
			string[] entries = data.Split(new char[] { ","[0] });
			float seconds = 0f;
			string paddedTime = null;
			for (int i = 0; i < entries.Length; i++)
			{
				string[] parts = entries[i].Split(new char[] { "-"[0] });
				Debug.Log(parts[0].Length);
				// Every first field that is not empty is parsed.
				if (parts[0].Length > 0)
				{
					seconds = UnityBuiltins.parseFloat(parts[0]);
				}
				int secs = (int)(seconds % 60f);
				int mins = (int)(seconds / 60f % 60f);
				string secText = string.Empty;
				if (secs < 10)
				{
					secText = "0" + secs;
				}
				else
				{
					secText = string.Empty + secs;
				}
				string timeText = mins + " : " + secText;
				// Entries with no '-' add nothing, and an empty first field reuses the seconds of
				// the previous entry.
				if (parts.Length >= 2)
				{
					int timeLength = timeText.Length;
					if (timeLength > 0)
					{
						paddedTime = timeText;
						// Appends 16 minus the text length in spaces, so "1 : 15" (6 characters)
						// gets 10 and the times line up at 16 characters before the name.
						for (int pad = 15; pad >= timeLength; pad--)
						{
							paddedTime = paddedTime + " ";
						}
					}
					if (i == 0)
					{
						this.longString = this.longString + (paddedTime + parts[1]);
					}
					else
					{
						this.longString = this.longString + ("\n" + paddedTime + parts[1]);
					}
				}
			}
			www.Dispose();
		}
	}

	public virtual void Main()
	{
	}

	public virtual void OnGUI()
	{
		if (this.arrived && !listHighscore.goMenu)
		{
			GUI.skin = this.skinGui;
			GUILayout.BeginArea(new Rect((Screen.width / 2) - 150, (Screen.height / 2) - 155, 300f, 300f));
			if (!this.getIt)
			{
				// getIt is only ever set true, so the download starts once per component even if
				// the panel is reopened.
				this.StartCoroutine_Auto(this.getScore());
				this.getIt = true;
			}
			this.scrollPosition = GUILayout.BeginScrollView(this.scrollPosition, new GUILayoutOption[] { GUILayout.Width(300f), GUILayout.Height(280f) });
			GUILayout.Label(this.longString, new GUILayoutOption[0]);
			GUILayout.EndScrollView();
			GUILayout.EndArea();
		}
	}

	public virtual void Update()
	{
		if (!this.arrived)
		{
			this.dist = Vector3.Distance(this.point, transform.position);
			if (this.dist <= 0.01f)
			{
				Vector3 position = transform.position;
				// Within 0.01, x is snapped to a fixed 1020 so the resting position is exact.
				position.x = 1020;
				transform.position = position;
				this.arrived = true;
			}
			else
			{
				this.titre.active = false;
				Vector3 position = transform.position;
				// Each frame covers dist/speedCam of the remaining gap, so the motion eases out as
				// it nears the target.
				position.x = position.x - (this.dist / this.speedCam);
				transform.position = position;
			}
		}
		else
		{
			this.dist = Vector3.Distance(this.point2, transform.position);
			if (listHighscore.goMenu)
			{
				if (this.dist <= 0.01f)
				{
					Vector3 position = transform.position;
					// 1037.715 is the x that menu checks before opening the play info panel.
					position.x = 1037.715f;
					transform.position = position;
					listHighscore component = (listHighscore)this.gameObject.GetComponentInChildren(typeof(listHighscore));
					listHighscore.goMenu = false;
					this.arrived = false;
					component.enabled = false;
				}
				else
				{
					if (this.dist < 1)
					{
						this.titre.active = true;
					}
					Vector3 position = transform.position;
					position.x = position.x + (this.dist / this.speedCam);
					transform.position = position;
				}
			}
		}
	}
}
