using UnityEngine;

public class FakeWheels : MonoBehaviour {
	float initialRealY;
	float initialFakeY;
	float initialX;
	float initialZ;
	public Transform realWheel;

	// Use this for initialization
	void Start () {
		//initializar posición inicial
		initialRealY = realWheel.transform.localPosition.y;

		initialFakeY = transform.localPosition.y;

		initialX = transform.localPosition.x;
		initialZ = transform.localPosition.z;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		wheels[0].Rotate(realWheel.GetComponent<Rigidbody>().angularVelocity);
		wheels[1].Rotate(realWheel.GetComponent<Rigidbody>().angularVelocity);
	}

	public Transform[] wheels;


}
