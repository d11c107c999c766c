using UnityEngine;


//script qui permet à nos ennemis de mourrir

//attention les props de décors ne sont pas des ennemis !!!!!

[System.Serializable]
public class destroyObjet : MonoBehaviour {

	
	
	//score
	public static int kill = 0;
	/// <summary>
	/// kill and score are static, so they total across every destroyable object.
	/// </summary>
	public static int score  = 0;
	
	private bool die = false;					//si je suis en train de mourrir
	public GameObject explode;					//particule de mon explosion
	
	public float hp = 1;						//hp de notre objet
	private float dieTime = 0;					//combien de temps ca prend pour mourrir
	private bool bocheDie = false;				//je viens de mourrir
	
	//les caracteristiques de mon missile
	public float puissanceTir = 1;
	public float puissanceGrenade = 7;
	public float puissanceRocket = 50;
	
	//quel est mon genèrateur d'objet random ?
	public GameObject myGenerator = null;
	private startPointScript generator;			//utilisé pour spawner de nouveaux objets
	
	//points ajoutés au score à chaque kill
	public int point;
	
	//je perds des hp si je suis projeté à grande vitesse
	public bool hitByForce = false;
	
	
	//les différents objets dans notre jeu qui vont spawner ddepuis les caisses
	public GameObject[] options;
	
	//les sprites des clients
	public GameObject sprite; //le myref actuel de notre jeu 3D => il va me servir pour cacher le hitSprite et me servir de valeur hp
	public GameObject hitSprite;//le sprite qui servait de collider d'action pour nous informer de notre distance
	
	//script pour voir les valeurs modifier par les caisse list
	private MainScript spriteScript;		
	private hpScript spriteHP;
	
	
	
	//on recupecere nos diiférents scripts en quelquesorte scrutation
	public void Awake ()
	{
		spriteHP = (hpScript)hitSprite.GetComponent(typeof(hpScript));
		spriteScript = (MainScript)sprite.GetComponent(typeof(MainScript));
		// myGenerator must be set on every instance; this runs in Awake and fails without it.
		generator = (startPointScript)myGenerator.GetComponent(typeof(startPointScript));
	}
	
	
	//si je rencontre une collision
	public void OnCollisionEnter (Collision collision)
	{
		//j'ai bien un nom : je suis bien chargé ?
		if (gameObject.name != null)
		{
			// Reads the first contact point, used for the explosions placed below.
			var contact = collision.contacts[0];
			var rotation = Quaternion.FromToRotation ( Vector3.up, contact.normal );
			
			
			

		// Damage is only taken while alive, so a body rolling after death ignores more hits.
		if(hp>0){		//je suis encore en vie 
			
			//je rencontre l'un de mes projectile
			 if(collision.gameObject.name == "missile"){
				hp -= puissanceTir;
				noHp (hp,collision);
			}
			
			//je rencontre le projectile de grenade
			else if(collision.gameObject.name == "grenade"){
				hp -= puissanceGrenade;
				noHp (hp,collision);
			}
			
			
			//je rencontre une rocket
			else if(collision.gameObject.name == "rocket"){
				hp -= puissanceRocket;
				noHp (hp,collision);
			}
			
			
			//je rencontre le laser qui tranche
			else if(collision.gameObject.name == "trancher"){
				
				//si mon genérateur n'est pas celui des caisses j'update l'objet
				if(myGenerator.name != "startPointCaisse")
				{
					generator = (startPointScript)myGenerator.GetComponent(typeof(startPointScript));
					generator.updateObjet();
				}
					
				
				//je détruit mon objet direct
				Destroy(gameObject);
				
				
			}
			
			
			//je rencontre l'avion qui bombarde
			else if(collision.gameObject.name == "avion"){
				
				//si mon genérateur n'est pas celui des caisses j'update l'objet
				if(myGenerator.name != "startPointCaisse")
				{
					generator = (startPointScript)myGenerator.GetComponent(typeof(startPointScript));
					generator.updateObjet();
				}
				
				Instantiate(explode,contact.point,rotation);
				//je détruit mon objet direct
				Destroy(gameObject);
				
				
			}
			
			
				//je rencontre le mur invisible de l'avion
			else if(collision.gameObject.name == "WALLavion"){
				generator = (startPointScript)myGenerator.GetComponent(typeof(startPointScript));
				generator.updateObjet();
					
				
				//je détruit mon objet direct
				Destroy(gameObject);
				
				
			}
			
		}
		
		// Checked even at 0 HP, so a falling dead plane explodes on hitting the ground.
		if(collision.gameObject.name == "Terrain" && gameObject.name == "avion"){		//l'avion rentre en contact avec le sol
			generator = (startPointScript)myGenerator.GetComponent(typeof(startPointScript));
			generator.updateObjet();
			Instantiate(explode,contact.point,rotation);
			Destroy(gameObject);
		}
		
		
	}}
	 
	

	
	
	//ma mort
	public void noHp(float hp, Collision collision){
		
		// HP is passed in after being lowered; kill and score go up on the hit that takes it to 0
		// or below.
		if (hp <= 0)
		{
			kill++;
			score += point;
			die = true;
			
			var contact = collision.contacts[0];
			var rotation = Quaternion.FromToRotation ( Vector3.up, contact.normal );			
			
			
			//vérifie mon objet me concernant
			if(gameObject.name != "boche" && gameObject.name != "avion")	//si je ne suis pas un ennemi j'instancie direct mon explosion
			{
				Instantiate(explode,contact.point,rotation);
										
				//si je suis une caisse je génère un objet incroyable :)
				if(gameObject.name == "caisse")
				{
					var choix = 0;
					
					//je remplit les valeurs de caisses dans certains cas extrèmes
					if (spriteScript.getBalle () < 100)
					{choix = 0;}
				
					else if (spriteScript.getGrenade() < 10)
					{choix = 1;}
				
					else if (spriteScript.getRocket() < 10)
					{choix = 2;}
				
					else if (spriteHP.getHp() < 50)
					{choix = 3;}
				
					else 
					{
					// options must have at least four entries, as choices 0 to 3 index it below.
					choix = Random.Range(0,options.Length);
					}			
					if(choix == 0)
						 spriteScript.setBalle(30);
					
					 if(choix == 1)
						 spriteScript.setGrenade(5);
					
					 if(choix == 2)
						 spriteScript.setRocket(5);
					
					// changeHp subtracts, so -10 heals the player by 10.
					if (choix == 3)
						spriteHP.changeHp(-10);
						
					
					//enfin je fait apparaître l'objet que j'ai choisi d'instancier
					Instantiate(options[choix],new Vector3(transform.position.x,transform.position.y+5,transform.position.z), Quaternion.Euler (new Vector3 (-90, 0, 0)));
					
					
				}				
					
				//si mon genérateur n'est pas celui des caisses j'update l'objet
				if(myGenerator.name != "startPointCaisse" && myGenerator.name != "avion")
				{
					generator = (startPointScript)myGenerator.GetComponent(typeof(startPointScript));
					generator.updateObjet();
				}
					
				
				//je détruit mon objet direct
				Destroy(gameObject);
				
				
				
			}
			
			
			//si je suis un ennemi je n'instancie pas encore mon explosion car je dois rouler un peu
			else if(gameObject.name == "boche")
			{
				// The soldier is destroyed in FixedUpdate 2 s after this.
				dieTime = Time.time;
				bocheDie = true;
			}
			
			//si je suis un avion
			else if (gameObject.name == "avion")
			rigidbody.useGravity = true;
			
		}
	}	
	
	
	//mort pour les bôches qui n'ont pas recupera tout de suite leur contact point
	//(plus cohérent ; plus belle solution)
	
	public void noHpUpdate(float hp){
		
		// The die flag keeps the score from being counted twice on later fast frames.
		if (hp <= 0 && !die)
		{
			kill++;
			score += point;
			
			
			Instantiate(explode,transform.position,transform.rotation);
				
				
				dieTime = Time.time;
				bocheDie = true;
				
				die = true;
			}
		}
	
	
	//mise à jour 60 fois par secode
	public void FixedUpdate()
	{
		//si changement de vitesse je regarde comment ca impacte mon objet
		if(rigidbody.velocity.magnitude > 28 && hitByForce){
			// While moving above 28 with hitByForce set, 0.1 HP is lost per physics step.
			hp -= 0.1f;
			noHpUpdate (hp);
		}
		
		//je suis en dehors du jeu je me détruit tout seul (et le point de départ recupere la forme de l'objet)
		if((!(transform.position.x > 915 && transform.position.x < 1100 && transform.position.z > 55) && gameObject.name != "avion") || transform.position.y < -4 )
		{
				//si mon genérateur n'est pas celui des caisses j'update l'objet
				if(myGenerator.name != "startPointCaisse" && myGenerator.name != "avion")
				{
					generator = (startPointScript)myGenerator.GetComponent(typeof(startPointScript));
					generator.updateObjet();
				}
					
				
				//je détruit mon objet direct
				Destroy(gameObject);
			}
			
			
		//je suis un boch qui vient de mourrir donc je suis en en train de rollé : une fois que ma vélocité atteind 0 j'instancie mon explosion et la génération du nouvel objet
		if(bocheDie && Time.time - dieTime > 2)
		{
				Instantiate(explode,gameObject.transform.position,gameObject.transform.rotation);
				
				//si mon genérateur n'est pas celui des caisses j'update l'objet  et ENFIN je détruit mon boche :)
				if(myGenerator.name != "startPointCaisse" && myGenerator.name != "avion")
				{
					generator = (startPointScript)myGenerator.GetComponent(typeof(startPointScript));
					generator.updateObjet();
				}
				
				//je détruit mon objet direct
				Destroy(gameObject);
				}
	}
	
}
