/*
 * Draws the child transforms as a Scene-view polyline in child order, with a sphere on each point
 * after the first. path_Objs is rebuilt from the hierarchy on every gizmo pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class EditorPathScript : MonoBehaviour {

	Transform[] theArray;
	public Color rayColor = Color.white;

	public List<Transform> path_Objs = new List<Transform> ();

	void OnDrawGizmos()
	{
		Gizmos.color = rayColor;
		theArray = GetComponentsInChildren<Transform> ();

		path_Objs.Clear ();

		foreach (Transform path_Obj in theArray) 
		{
			// GetComponentsInChildren also returns this transform, so it is left out.
			if(path_Obj != this.transform)
			{
				path_Objs.Add (path_Obj);
			}
		}

		for(int i = 0; i < path_Objs.Count; i++)
		{
			Vector3 position = path_Objs [i].position;
			if (i > 0) {
				Vector3 previous = path_Objs [i - 1].position;
				Gizmos.DrawLine (previous, position);
				Gizmos.DrawWireSphere (position, 0.3f);
			}
		}
	}
}
