/*
 * Moves a boat sideways inside a fixed local x range. At each end the boat turns around and picks
 * a fresh random speed, and its height and first heading are randomised once at start.
 */
using UnityEngine;

public class Boat : MonoBehaviour {
	private int speed;
	
	private const int x_start  = -10000;
	private const int x_end  = 15900;
	
	private const int speed_Min  = 1;
	private const int speed_Max  = 10;
	private const float y_Min = -5f;
	private const float y_Max = -1.5f;
	
	private const float yMultiplier = 300f;
	// Use this for initialization
	void Start () 
	{
		// Random height from -5 to -1.5, scaled by 300, places local y between -1500 and -450.
		transform.localPosition = new Vector3(transform.localPosition.x, Random.Range(y_Min,y_Max) * yMultiplier, transform.localPosition.z);
		int rand = Random.Range(0,2);
		if(rand == 0)
			transform.eulerAngles = new Vector3(0,0,0);
		else
			transform.eulerAngles = new Vector3(0,180,0);
		
		SetRandomSpeed();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Translate works in the boat's own space, so the yaw set at the ends decides the
		// direction. A speed of 9 covers 900 units per second.
		transform.Translate(speed * Time.deltaTime * 100,0,0);

		if(transform.localPosition.x <= x_start)
		{
			SetRandomSpeed();
			transform.localEulerAngles = new Vector3(0,0,0);
			// Moving the boat back inside the range by speed units stops the boundary check from
			// firing again on the next frame.
			transform.localPosition = new Vector3(x_start + speed,transform.localPosition.y,transform.localPosition.z);
		}
		else if(transform.localPosition.x >= x_end)
		{
			SetRandomSpeed();
			transform.localEulerAngles = new Vector3(0,180,0);
			transform.localPosition = new Vector3(x_end - speed,transform.localPosition.y,transform.localPosition.z);
		}
	}
	void SetRandomSpeed()
	{
		// Integer Random.Range excludes its maximum, so speed is between 1 and 9.
		speed = Random.Range(speed_Min,speed_Max);
	}
}
