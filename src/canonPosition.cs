using UnityEngine;

/// <summary>
/// Points the cannon along the mouse ray and turns the camera partly with it; when the player's HP
/// is 0 the cannon is laid flat and the cursor is shown.
/// </summary>
[System.Serializable]
public class canonPosition : MonoBehaviour {
	//rotation du canon sur l'axe du canon + camera  j'utilise quaternion et eulerangle pour changer de repère
	
	public Transform canon;				//id du canon 3D
	public Transform laCamera;			//la camera où nous sommes
	
	//sprite du joueur (le viseur rouge)
	public GUITexture cibleur;
	public float angle;					//compenser l'apparition de la vue en débutant
	
	//afficher la souris ou pas ?
	public bool showCursor = false;
	
	
	//permet de vérifier si le joueur est mort ou non
	public GameObject myHit;
	private hpScript myHP;				//quand mon hp == 0 je commance à mourrir

	//début du script
	public void Awake()
	{
		myHP = (hpScript)myHit.GetComponent(typeof(hpScript));
		
		Screen.showCursor = showCursor;
	}
	
//	základná funkcia, ktorá sledue vykonáva najčastejšie
public void Update () {
		// Reads the static HP shared by all hpScript instances, not the myHP field.
		if(hpScript.hp > 0)
		{
			//je déplace mon canon sur les cordonéées du ViewportPointToray  qui me donne un "rayon" des coordonnées du point 2D choisi sur un point dans l'univers
			var ray = camera.ScreenPointToRay(Input.mousePosition);
		    //je le transforme ensuite en variable pour pouvoir le normaliser
		    Vector3 target = ray.direction*60;
		    
		    
		    // setting up the angle of X and Y 2 lignes suivantes. 
		    var angX = target.y*-1+angle;			//angle X
		    // rotation.y is a quaternion component (about -1 to 1), not an angle in degrees.
		    var angY = target.x+laCamera.rotation.y;   //angle Y
		    
		    		 //appliquer la rotation au canon (mais uniquement en x et y car on suit les mouvements de la souris et non du viseur
		    canon.eulerAngles = new Vector3(angX,angY,0);
		   	   		//rotation de la camera en fonction de l'axe Y du canon
		 	float rotaCamA = (canon.rotation.y*0.25f);
		    Quaternion rotaCam = laCamera.rotation;
		    rotaCam.y = rotaCamA;
		    laCamera.rotation = rotaCam;
		    
		    
		    //affichage du sprite
		     cibleur.pixelInset = new Rect(Input.mousePosition.x - 15 , Input.mousePosition.y - 15 , 30 , 30);
	 }			
	 //le joueur est mort
		else{
			//cache le sprite de visuel
			cibleur.pixelInset = new Rect(-500 , -500 , 30 , 30);
			
			//afficher la souris
			Screen.showCursor = true;
			
			
			//je remets le canon à plat
		    canon.transform.rotation = laCamera.rotation;
			var rotaX = canon.transform.eulerAngles.x + 90;
		    Vector3 rotaCanon = canon.transform.eulerAngles;
		    rotaCanon.x = rotaX;
		    canon.transform.eulerAngles = rotaCanon;
		    
		    
		}
	 
	 }
	 
	}
