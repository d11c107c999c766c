using UnityEngine;

/// <summary>
/// A crate left alone for dieTimer seconds explodes and removes itself.
/// </summary>
[System.Serializable]
public class caisseScript : MonoBehaviour {
	
	//gère le temps qu'a une caisse pour tomber au sol et à se détruire si il ne sen suis pas occupé
	
	public float dieTimer;
	private float currentTime;
	public GameObject explode;
	
	
	public void Start()
	{
		currentTime = Time.time;
	}
	
	// Update is called once per frame
	public void Update () {
		
		 if (Time.time - currentTime > dieTimer)
		 {
			 Instantiate(explode,transform.position,transform.rotation);
			 Destroy(gameObject);
		 }
	}
}
