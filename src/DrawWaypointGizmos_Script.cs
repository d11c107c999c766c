using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour
{
	public virtual void OnDrawGizmos()
	{
		// GetComponentsInChildren also returns this object's own Transform, so the parent gets a
		// sphere too.
		object obj = gameObject.GetComponentsInChildren(typeof(Transform));
		Transform transform;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(obj);
		while (enumerator.MoveNext())
		{
			transform = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
			// Radius is 1 world unit. Drawn in the Scene view only.
			Gizmos.DrawSphere(transform.position, 1f);
			UnityRuntimeServices.Update(enumerator, transform);
		}
	}

	public virtual void Main()
	{
	}
}
