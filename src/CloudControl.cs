/*
 * Collects every child cloud and scatters each one by a random offset. Each cloud gets its own
 * random speed, but all of them share the same wrap-around limits.
 */
using UnityEngine;

public class CloudControl : MonoBehaviour 
{
	Transform[] clouds ;
	
	float minSpeed = 1 ;
	float maxSpeed = 2 ;
	
	float xDeviation_Min = -10;
	float xDeviation_Max = 10;
	float yDeviation_Min = -15;
	float yDeviation_Max = 15;
	float zDeviation_Min = -10;
	float zDeviation_Max = 10;
	
	void Start () 
	{
		clouds = new Transform[transform.childCount];
		for (int i = 0; i < clouds.Length; i++) 
		{
			clouds[i] = transform.GetChild(i);
		}
		// The last child's x becomes the respawn point and the first child's x becomes the exit
		// point, so child order matters. With no children, this indexing throws.
		float start = clouds[clouds.Length -1].position.x, end = clouds[0].position.x;
		//set random velocity and start position 
		foreach (Transform tr in clouds)
		{
			tr.position += new Vector3( Random.Range(xDeviation_Min,xDeviation_Max),Random.Range(yDeviation_Min,yDeviation_Max),Random.Range(zDeviation_Min,zDeviation_Max));
			tr.GetComponent<Cloud>().SetLimits(Random.Range(minSpeed,maxSpeed),start,end);
		}
	}
}
