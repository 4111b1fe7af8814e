/*
 * Sits on a child of each road piece. StartMe hides the piece's end and start markers, and
 * ConnectWithLoft moves the piece onto the previous piece's end point.
 */
using UnityEngine;

public class Loft : MonoBehaviour {
	public int prefabID = -1;


	// Use this for initialization
	public void StartMe()
	{
		transform.parent.FindChild ("EndPoint").GetComponent<MeshRenderer> ().enabled = false;
		transform.parent.FindChild ("StartPointRenderOnly").GetComponent<MeshRenderer> ().enabled = false;
	}
	// Update is called once per frame
	void Update () {
	
	}


	public void ConnectWithLoft(GameObject prevLoftStartPoint)
	{
		Transform trans = prevLoftStartPoint.transform.FindChild ("EndPoint");
		transform.parent.position = trans.position;
		// EndPoint is moved to the previous piece's parent and renamed before its localRotation is
		// read, so the new piece's rotation is taken relative to that parent.
		trans.parent = prevLoftStartPoint.transform.parent;
		trans.gameObject.name = prevLoftStartPoint.transform.name;
		transform.parent.rotation = trans.localRotation;
	}
}
