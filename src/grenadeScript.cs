using UnityEngine;

/// <summary>
/// Spinning grenade that explodes on its first contact or is removed after timeOut seconds.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class grenadeScript : MonoBehaviour
{

    public GameObject smoke;
    public GameObject explosion;
    private GameObject fumee;
    public float timeOut = 3.0f;
  
    public void Start() {
        // If it hits something before timeOut, Kill is called twice; the second Destroy affects an
        // object already being removed.
        Invoke ("Kill", timeOut);
    }
    
    public void Update () {
    
        transform.Rotate( Vector3.up * Time.deltaTime * 500 );
    }
    
    public void OnCollisionEnter (Collision collision) 
    {
        // Rotate the object so that the y-axis faces along the normal of the surface
        var contact = collision.contacts[0];
        var rotation = Quaternion.FromToRotation ( Vector3.up, contact.normal );

        // Instantiate the explosion at the contact point
        Instantiate (explosion, contact.point, rotation);
      
        Kill();
 
    }
    
    public void Kill () {
        
        Destroy( gameObject);
    }    
}
