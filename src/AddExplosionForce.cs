/*
 * Turns this part into a loose physics piece, flings it away from the blast point, and reparents
 * it under a scene object that is found by name.
 */
using UnityEngine;

public class AddExplosionForce : MonoBehaviour {


	public void BreakApart(Vector3 explosionPos)
	{
		if(!GetComponent<Rigidbody>())
		{
			gameObject.AddComponent<Rigidbody>();
		}
		
		gameObject.AddComponent<BoxCollider>();
		GetComponent<Rigidbody>().AddExplosionForce(450f,explosionPos,200f);
		transform.parent = GameObject.Find("Stigma(Clone)").transform;
	}
}
