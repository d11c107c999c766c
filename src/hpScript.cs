/*
 * Keeps player health in a static field shared by all instances, lowers it on rocket hits and
 * changeHp calls, and shows it in txtVie.
 */
using UnityEngine;

[System.Serializable]
public class hpScript : MonoBehaviour {

	public float hpLevel;
	public static float hp = 100;
	
	public void Start () {
		hp = hpLevel;
	}
	
	public void OnCollisionEnter (Collision collision) { 
		if( collision.gameObject.name == "rocket_ennemi" ) { 
			changeHp(10);
		}
		
		if( collision.gameObject.name == "mega_rocket" ) { 
			changeHp(15);
		}
	}
	
	public float getHp () {
		return hp;
	}
	
	/// <summary>
	/// A hit can overshoot zero: hp 5 minus 10 leaves -5, and only the next call sets it to 0.
	/// </summary>
	public void changeHp (float h) {
		if(hp > 0)
		hp -= h;
		else
			hp = 0;
		return;
	}
	
	public void OnGUI() {
		GameObject.Find("txtVie").guiText.text = "" + hp;
	}
}
