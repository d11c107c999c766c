using UnityEngine;
using System.Collections;

/// <summary>
/// End screen: shows survival time, slides the menu item while the mouse is over it, and posts
/// nickname and score on click.
/// </summary>
[System.Serializable]
public class endGameScript : MonoBehaviour {
	
	//roll de item du menu
	
	public float speed;
	public int maxRoll;
	int roll;

	//afficher la caméra en arrière plan
	public GameObject cam;
	
	//feuille de score
	public string stringPseudo = "your pseudo";
	public GUIText guiScore;
	public GUIText info;
	public string URL = "";
	bool cliked;
	
	private MainScript accessScore;
	/// <summary>
	/// Read when the component is created, so it holds the survival time at that moment.
	/// </summary>
	float score = MainScript.totalSeconde;
	int secondes;
	int minutes;
	string strSeconde = "";
	
	public void Start() { 
		Screen.showCursor = true;
		secondes = (int)(score %60);
		// Minutes wrap at 60, e.g. 3725 s shows as 2 min 05 s.
		minutes = (int)((score/60) %60);
		
		if (secondes < 10) //il me faut 2 chiffres
			strSeconde = "0" + secondes;
		else
			strSeconde = "" + secondes;
		
		//écriture des variables
		GameObject.Find("minute").guiText.text = "" + minutes;
		GameObject.Find("seconde").guiText.text = "" + strSeconde;
	}

	public void Update () {
		var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		
		// Over 100 units the ray misses, so the menu slides back.
		if ( collider.Raycast(ray,out hit,100)) {		//si on regarde dans la direction de notre menu
			//démarrer le roll
			if(roll < maxRoll)
			{
				Vector3 rollPos = transform.localPosition;
				rollPos.z += speed;
				transform.localPosition = rollPos;
				roll ++;
			}
			
			//clic pour envoyer les données
			if(Input.GetMouseButtonUp(0) && cliked == false)
			{
				// The default text or an empty field is refused.
				if(stringPseudo != "your pseudo" && stringPseudo.Length > 0)
				{
					StartCoroutine(postScore());	//on envoi le score suivant le pseudo
					// Set when the request starts; a failed request clears it, so a click retries.
					cliked = true;					//on a cliqué
				}
				//sinon erreur de pseudo
				else{
					info.text = "Invalid pseudo";
				}
					
			}
		}
		else
		{
			//sinon on repart à 0
			if(roll > 0)
			{
				Vector3 rollPos = transform.localPosition;
				rollPos.z -= speed;
				transform.localPosition = rollPos;
				roll --;
			}
			
		}
		
	}
	
	
	//post score in the feuille
	public IEnumerator postScore(){
        var form = new WWWForm();
        form.AddField( "pseudo", stringPseudo );
        // The seconds survived are sent as a whole number, fraction dropped.
        form.AddField ("score", (int)score);
        var www = new WWW( URL, form );
        yield return www;
        if (www.error != null) {
            print( www.error );
            info.text = "Error in the request...retry";
            cliked = false;
            www.Dispose();
        }
        else {
            print( www.data );
            info.text = "Score sent";
            www.Dispose();
        }
    }
	
	//formulaire sur la page displayMenu
	public void OnGUI () {
    	// Input limited to 25 characters.
    	stringPseudo = GUI.TextField (new Rect (280,216, 200, 20), stringPseudo, 25);
	}
}
