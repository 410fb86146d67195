/*
 * An empty component: Start and Update do nothing.
 */
using UnityEngine;

public class CollectEffect : MonoBehaviour {

    

	void Start ()
    {
		
	}
	

	void Update ()
    {
		
	}

    
}
