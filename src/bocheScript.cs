using UnityEngine;

/// <summary>
/// Enemy soldier: walks to a randomly offset point near way, fires at the player for stopTime
/// seconds, then leaves by exitWay1 or exitWay2. The death roll and explosion are driven by the
/// destroyObjet found in a child.
/// </summary>
[System.Serializable]
public class bocheScript : MonoBehaviour {
	
	
	public bool die;
	public GameObject ombre;
	public GameObject model;
	public float modelSpeed ;
	/// <summary>
	/// Static, so every soldier shares one value; each Start overwrites it, and the newest spawn
	/// sets the speed of all living soldiers.
	/// </summary>
	public static float speed ;
	public Transform way;

	
	
	public int stopTime;							//temps pour 
	private float getTime;							//recupere le temps actuel
	public Transform exitWay1;
	public Transform exitWay2;
	private bool arrived;							//arriver a destination
	private Transform currentWay;					//chemin actuel
	
	private float randPosWay;						//position alèatoire
	private float randPosWayZ;						//position alèatoire

	//variables pour la sulfateuse
	public Transform posLauncher;					//position du tir
	public GameObject projectile;					//le projectile de la sulfateuse
	public GameObject particule;					//particule lorsque on tir
	public float reloadTimeSulfateuse = 0.2f;		//taux de rafale de la sulfateuse (plus il est bas plus la rafale est forte)
	/// <summary>
	/// Starting at -10 means the first burst is allowed at once, since Time.time is already above
	/// -10 + 0.2.
	/// </summary>
	private float lastShot =  10f * -1;				//la sulfateuse est prête tout de suite
	
	
	//sprite qui fait apparaître le point rouge le jeu et le point qui va subir les dégats
	public GameObject sprite;
	public GameObject spriteCollider;
	
	private destroyObjet myHP;						//quand mon hp == 0 je commance à mourrir
	private hpScript HP;							//le script pour changer le hp du joueur


	//bruitage
	public AudioClip[] bocheSound;
	private AudioSource bruitage = null;
	

	//récupere le temps de jeu
	private MainScript getGameTime;
	

	public void Awake ()
	{
				
		//gestion des bruitages
				
		bruitage = (AudioSource)gameObject.AddComponent ( typeof ( AudioSource ) );
		
		bruitage.loop = false;
		bruitage.rolloffFactor = 0.15f;
		bruitage.playOnAwake = false;
		bruitage.volume = 0.8f;
		bruitage.Stop ();
	}
	
	//debut du script, j'initialize les variables
	public void Start () {
		
		myHP = (destroyObjet)gameObject.GetComponentInChildren(typeof(destroyObjet));
		HP = (hpScript)spriteCollider.GetComponent(typeof(hpScript));
		getGameTime =(MainScript)sprite.GetComponent(typeof(MainScript));
		
		// The int overload of Random.Range excludes the maximum, so this gives 1 to 4 and the next
		// line 1 to 37.
		randPosWayZ = Random.Range(1,5);
		randPosWay = Random.Range(1,38);
		currentWay = way;
			
		speed = modelSpeed;
		
		//je fait varier la vitesse suivant le temps
		int temps = (int)(MainScript.totalSeconde/30);
		speed += temps;
		
		if (speed > 22) speed = 22;
		
		// The run animation plays faster with speed: at the cap of 22 it plays at 1 + 22/50 =
		// 1.44x.
		model.animation["course"].speed = 1 + (speed/50);
		model.animation.CrossFade("course");
	}

	
	//Update
	public void Update () {
		//si mon hp est 0, je commance à mourrir
		if(myHP.hp > 0){
			
			Vector3 NEWway = way.position;
			NEWway.x += randPosWay;
			NEWway.z += randPosWayZ;
			// Truncated to int, so the arrival test below really fires once the distance is under
			// 5.0.
			int distance = (int)Vector3.Distance(NEWway,transform.position);
			
			if(distance < 5)
			{
				// Only the first arrival at way counts; once currentWay is an exit this block does
				// nothing, so getTime is not reset.
				if(currentWay == way){
					getTime = Time.time;
					arrived = true;
					// Random.Range(1,3) returns 1 or 2, so one of the two exits is always picked.
					int chooseWay = Random.Range(1,3);
					if (chooseWay == 1) currentWay = exitWay1;
					else if (chooseWay == 2) currentWay = exitWay2;
				}
			}
			
			//l'ennemi est arrivé à sa position
			if(arrived){
				// Shoots only once the body has nearly stopped, not while it is still sliding in.
				if (rigidbody.velocity.magnitude < 5){			//si la vitesse est faible c'est que j'ai atteind ma position
					sulfateuse();
					faceMe();
				}
				//s'il a attendu assez longtemps on le dirige vers la sortie
				if (Time.time - getTime > stopTime){
					// Clearing the offsets makes rotateMe aim at the exact exit point from now on.
					randPosWay = 0;
					randPosWayZ = 0;
					arrived = false;
				}
			}
			
			//on suis notre route
			if(!arrived){
			// Above 28 the soldier is taken to be knocked away: steering stops and it spins tilted
			// instead. 28 is also where destroyObjet starts draining HP from hitByForce.
			if(rigidbody.velocity.magnitude < 28){
				rotateMe();
				model.animation.CrossFade("course");
				// The vertical velocity is kept so gravity still acts; only the forward component
				// is forced.
				rigidbody.velocity = transform.TransformDirection(new Vector3(0,rigidbody.velocity.y,speed));
				}
				else{
				if(gameObject.transform.position.y < 5)
					transform.eulerAngles = new Vector3(-40,transform.eulerAngles.y + 10,0);
				else
					transform.eulerAngles = new Vector3(-40,transform.eulerAngles.y + 20,0);
				}
				
			}
			else
			{
				if (rigidbody.velocity.magnitude < 5)	//si l'ai n'arrive pas à avancer c'est qu'il vient directement à nous
					model.animation.CrossFade("tir");
				else
					model.animation.CrossFade("fixe");
			}

		}else{ //ouuu la boche est mort
			
			// die keeps the death sound and shadow removal to the first dead frame.
			if(!die)//il joue le son de sa mort
			{
				bruitage.PlayOneShot(bocheSound[Random.Range(0,bocheSound.Length)]);
				// The collider radius is set by reflection, so this needs a collider type with a
				// writable radius property (e.g. a sphere or capsule).
				gameObject.collider.GetType().GetProperty("radius").SetValue(gameObject.collider, 0.1f, null);
				ombre.active = false;
				die = true;
			}
			
			// While fast it keeps a bigger radius and low drag to roll; once slow it shrinks, and
			// on the ground infinite drag pins it in place.
			if(rigidbody.velocity.magnitude < 14)//si la vitesse est faible il joue l'animation "mort"
			{
				gameObject.collider.GetType().GetProperty("radius").SetValue(gameObject.collider, 0.1f, null);
				if(gameObject.transform.position.y < 4)
					gameObject.rigidbody.drag = float.PositiveInfinity;
				else
					gameObject.rigidbody.drag = 0;
				model.animation.CrossFade("mort");
				// Pitch and roll are cleared so the death animation plays upright.
				transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
			}
			else //sinon il est encore en train de rouler
			{
				gameObject.collider.GetType().GetProperty("radius").SetValue(gameObject.collider, 1.2f, null);
				gameObject.rigidbody.drag = 1;
			}
			
			
			
		}
		
	}

	
	//rotation vers notre chemin actuel
	public void rotateMe(){
		Vector3 NEWway = currentWay.position;
		NEWway.x += randPosWay;
		NEWway.z += randPosWayZ;
		var dir = NEWway - transform.position;
		dir.y = 0;
		// Turns gradually toward the target at 4 per second of slerp weight; y is cleared so the
		// soldier only turns around the vertical axis.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), 4 * Time.deltaTime);
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
	}
	
	//rotation vers le joueur
	public void faceMe(){
		
		var dir = sprite.transform.position - transform.position;
		dir.y = 0;
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), 8 * Time.deltaTime);
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);		//l'ennemi fait toujours face au joueur
	}
	
	//sulfateuse
	public void sulfateuse(){
		// Shots are spaced by at least reloadTimeSulfateuse seconds, so about 5 per second at 0.2.
		if(Time.time > reloadTimeSulfateuse + lastShot)
		{
			Instantiate(particule,posLauncher.position, posLauncher.rotation);
			// Each shot takes 1 HP from the player directly; projectile is never fired here, only
			// the muzzle particle is shown.
			HP.changeHp(1f);
			
			lastShot = Time.time;
		}
	}

	//gestion des collisions
	public void OnCollisionEnter(Collision collision) {
		//si il se rentre dedans, on fait ne prend pas en considération la collision
		if( collision.gameObject.name == "boche" ){
			// Soldiers named "boche" ignore each other after first contact so they do not block
			// one another.
			Physics.IgnoreCollision(rigidbody.collider,collision.collider);
		}
	}
	
}
