/*
 * Each LateUpdate, places the camera distance units behind the target along a damped copy of the
 * target's yaw. It also eases the height toward the chosen height above the target and aims at
 * that point.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow C#")]

public class SmoothFollow : MonoBehaviour 
{
	public Transform target ;
	public float distance = 10.0f ;
	public float height = 5.0f ;
	public float heightDamping = 2.0f ;
	
	float rotationDamping = 3.0f ;
	
	void LateUpdate()
	{
		if(!target) return ;
		
		var wantedRotationAngle = target.eulerAngles.y ;
		var wantedHeight = target.position.y + height ;
		
		var currentRotationAngle = transform.eulerAngles.y ;
		var currentHeight = transform.position.y ;
		
		// Damping times deltaTime is the fraction of the gap closed each frame. For example, 3 ×
		// 0.02 closes 6% per frame at 50 fps.
		currentRotationAngle = Mathf.LerpAngle( currentRotationAngle , wantedRotationAngle , rotationDamping * Time.deltaTime) ;
		
		currentHeight = Mathf.Lerp (currentHeight , wantedHeight , heightDamping * Time.deltaTime) ;
		
		var currentRotation = Quaternion.Euler( 0 , currentRotationAngle , 0) ;
		
		transform.position = target.position ;
		// Only yaw is followed, so the target's pitch and roll don't tilt the offset.
		transform.position -= currentRotation * Vector3.forward * distance ;
		transform.position = new Vector3( transform.position.x , currentHeight , transform.position.z) ;
		
		var lookTarg = target.position + new Vector3(0,height,0);
		transform.LookAt(lookTarg);
	}
}
