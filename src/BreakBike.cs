/*
 * Records its starting position as the shared blast point. ExplodeBike later breaks every listed
 * part apart from that point.
 */
using UnityEngine;

public class BreakBike : MonoBehaviour {

public GameObject[] bikeParts;
public static Vector3 explosionPosition ;
public static bool bBarrelExplode;
	// Use this for initialization
	void Start () 
	{
		explosionPosition = transform.position;
		bBarrelExplode = false;
	}
	public void ExplodeBike()
	{
		for (int i = 0; i < bikeParts.Length; i++) 
		{
			bikeParts[i].GetComponent<AddExplosionForce>().BreakApart(explosionPosition);
		}
	}
}
