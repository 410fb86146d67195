/*
 * Records the starting world heights of the front and back suspension transforms in Start; no
 * other code in this class reads them or moves the transforms.
 */
using UnityEngine;

public class BikeSuspension : MonoBehaviour {
    
    public Transform frontSuspension;
    public Transform backSuspension;
    float defaultY_back;
    float defaultY_front;

	void Start () {
        defaultY_back = backSuspension.transform.position.y;
        defaultY_front = frontSuspension.transform.position.y;


    }

	void Update () {
		
	}

    void FixedUpdate()
    {
    }
}
