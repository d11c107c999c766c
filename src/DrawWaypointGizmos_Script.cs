/*
 * Draws a sphere of radius one in the scene view at the position of every Transform under this
 * object, its own included, marking each child point.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour
{
	public virtual void OnDrawGizmos()
	{
		object children = gameObject.GetComponentsInChildren(typeof(Transform));
		Transform child;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(children);
		while (enumerator.MoveNext())
		{
			child = (Transform)enumerator.Current;
			Gizmos.DrawSphere(child.position, 1f);
			UnityRuntimeServices.Update(enumerator, child);
		}
	}

	public virtual void Main()
	{
	}
}
