using UnityEngine;

/// <summary>
/// Truck: drives to way, opens the linked spawn point while stopped, then leaves by an exit chosen
/// from its starting x.
/// </summary>
[System.Serializable]
public class camionScript : MonoBehaviour {
	
	//script qui permet de gérer les camion employé par les bôches lorsque l'on arrive à certaine étape ds le jeu

	public float modelSpeed;
	public Transform way;

	private float speed ;
	public int stopTime;						//combien de temps le camion s'arretera à un des points
	private float getTime;						//recupcere le temps actuel
	public Transform exitWay1;
	public Transform exitWay2;
	private bool arrived;						//arrivé à destination
	private Transform currentWay;				//chemin actuel
	private float randPosWay;					//position alèatoire
	
	//sprite running
	public GameObject sprite;


	//l'évenement que l'on déclanche lorsque l'on s'approche de la position (spawn ennemi)
	public GameObject startPointUnit;
	private startPointScript activateMob;
	private int startXpos;


	//récupere le temps de jeu
	private MainScript getGameTime;
	
	
	//début du script
	public void Start () {
		getGameTime =(MainScript)sprite.GetComponent(typeof(MainScript));
		// Stored at start so the exit choice depends on the spawn side, not the current position.
		startXpos = (int)transform.position.x;
		
		
		// Offset of 1 to 79 along x only; Random.Range with ints excludes 80.
		randPosWay = Random.Range(1,80);
		currentWay = way;
		
		speed = modelSpeed;

		// Gains one unit of speed per 45 s survived, capped at 36.
		int temps = (int)(MainScript.totalSeconde/45);
		speed += temps;
		if (speed >36 ) speed = 36;
	}
	
	// Update is called once per frame
	public void Update () {
		
		//destination est position + position alèatoire
		Vector3 NEWway = way.position;
		NEWway.x += randPosWay;
		int distance = (int)Vector3.Distance(NEWway,transform.position);
		// Unlike the soldier, leaving the 10 unit radius clears arrived, so the truck keeps moving
		// only while outside it or once the wait is over.
		if(distance < 10)		//si la distance avec le point d'arriver est de 10 unités
		{
			//donc on commance à ralentir et on s'arrete
			if(currentWay == way)
			{
				// Guarded by currentWay == way, so the stop timer is set only on the first
				// arrival.
				getTime = Time.time;
				arrived = true;
				
				//je choisi le chemin de sortie suivant ma position de départ
				if(startXpos > 1000)
					currentWay = exitWay2;
				
				else
					currentWay = exitWay1;
			}
		}
		else
			arrived = false;
		
		

		if (arrived){
			
			//on active le bloc qui spawn les futurs ennemis
			activateMob = (startPointScript)startPointUnit.GetComponent(typeof(startPointScript));
			// Set every frame while stopped; spawning stays on after the truck leaves since
			// nothing here clears it.
			activateMob.activate = true;
			
			//si il a attendu assez longtemps on repart vers notre destination
			if (Time.time - getTime > stopTime){
				// With the offset cleared the truck heads for the exact exit point.
				randPosWay = 0;
				arrived = false;
				
			}
		}
		
		//on n'est pas arrivé, on avance
		if (!arrived){
			rotateMe();
		
			rigidbody.velocity = transform.TransformDirection(new Vector3(0,rigidbody.velocity.y,speed));
		}
	}
	
	//cette fonction oré le camion vers la destination CAD : mon chemin actuel
	public void rotateMe(){
		
		Vector3 NEWway = currentWay.position;
		NEWway.x += randPosWay;
		
		var dir = NEWway - transform.position;
		dir.y = 0;
		// Turns at a slerp weight of 10 per second, faster than soldiers.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), 10 * Time.deltaTime);
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
	}
}
