using UnityEngine;

[System.Serializable]
public class drawStartPoint : MonoBehaviour {
	
	//permet de dessiner les différents points de départ du jeu
	public void OnDrawGizmos()
	{
		
			// The children's Transforms include this object's own, so its position gets a sphere
			// too.
			foreach (Transform child in gameObject.GetComponentsInChildren(typeof(Transform)))
				Gizmos.DrawSphere(child.position,2);
			   
	}
}
