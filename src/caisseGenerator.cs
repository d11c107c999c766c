using UnityEngine;

/// <summary>
/// Every timer seconds a crate is spawned with a 1 in randomTime chance somewhere within 75 units
/// along x.
/// </summary>
[System.Serializable]
public class caisseGenerator : MonoBehaviour {
	
	//génère aléatoirement des caisses dans un périmetre défini
	
	public GameObject caisse; 					//caisse que l'on va générer dans notre game
	private float lastCaisse = 10f * -1;		//premiere caisse disponible immediatement
	public int timer = 3;						//temps mini de disponibilité d'une caisse
	public int randomTime;						//temps random de disponibilité d'une caisse
	
	//genere des caisses qui ont plus ou moins de chance d'apparaître
	public void generateCaisse(){
		
		
		// randomTime must be at least 1: with 1 every roll is 0 and a crate always spawns.
		int roll = Random.Range(0,randomTime);
		if (roll == 0){
			
			Vector3 newDestination = gameObject.transform.position;
			newDestination.x += Random.Range(0,75);
			var go = (GameObject)Instantiate(caisse, newDestination, transform.rotation);
	    	go.name = "caisse";
			}
	}
	
	 //appel la fonction generateCaisse à un moment aléatoire donné
	public void Update () {
		
		 // Starting lastCaisse at -10 lets the first check pass on the first frame.
		 if(Time.time > timer + lastCaisse)
		 {
			 generateCaisse();
			 lastCaisse = Time.time;
			}
		
		
	}
}
