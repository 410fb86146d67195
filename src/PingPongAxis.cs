/*
 * Swings the object back and forth from its starting local position along one axis chosen by
 * iAxis: 0 for x, 1 for y, 2 for z. Any other value leaves it still.
 */
using UnityEngine;

public class PingPongAxis : MonoBehaviour 
{
	public float speed = 1.0f;
	public int direction = 1;
	public int iAxis;

	public float pingPongLength;
	Vector3 defaultPos;
	// Use this for initialization
	void Start () 
	{
		defaultPos = transform.localPosition;
	}

	// Update is called once per frame
	void Update () 
	{
		switch(iAxis)
		{
		case 0:
			// PingPong bounces between 0 and pingPongLength, so direction 1 with length 2 gives an
			// offset of 0, then 2, then 0. Direction -1 mirrors the swing to the negative side.
			transform.localPosition = new Vector3( defaultPos.x + direction * Mathf.PingPong(Time.time * speed,pingPongLength),defaultPos.y,defaultPos.z);
			break;
		case 1:
			transform.localPosition = new Vector3( defaultPos.x, defaultPos.y + direction * Mathf.PingPong(Time.time * speed,pingPongLength) ,defaultPos.z);
			break;
		case 2:
			transform.localPosition = new Vector3( defaultPos.x,defaultPos.y , defaultPos.z + direction * Mathf.PingPong(Time.time * speed,pingPongLength));
			break;
	
		}
		
	}
}
