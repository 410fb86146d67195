/*
 * Animates the camera rig. Its coroutines move this target's local position while blending the
 * main camera's SmoothFollow distance, height and yaw toward new values, and NormalCamera starts
 * the move back to the default framing. Update latches a crash flag from VehicleController, and
 * that flag stops CameraMove.
 */
using System.Collections;
using UnityEngine;


	public class CameraTarget : MonoBehaviour
	{
		
		private Transform tBike;
		public static Vector3 v3InitialPosition;
		private bool bSecondChange;
		private bool bCrashCam;
		
		private SmoothFollow scriptSmoothFollow;
		
		void Start()
		{
			scriptSmoothFollow = Camera.main.GetComponent<SmoothFollow>();
		}
		
		// Update is called once per frame
		void Update() 
		{
			if (VehicleController.crashed == true && bCrashCam == false)
			{ 
				bCrashCam = true;
			}		
			
		}

		private IEnumerator CameraMove(Vector3 newPos, float camDist, float camHeight, float camRot)
		{
			float t = 0.0f;
			float tempTime = 0f;
			
			Vector3 iniPos = transform.localPosition;		
			
			float iniDist = scriptSmoothFollow.distance;
			float iniHeight = scriptSmoothFollow.height;
			float iniRot = Camera.main.transform.eulerAngles.y;
			
			while (t < 1.0f) 
			{
				tempTime += Time.deltaTime;
				t = tempTime / 0.8f;
				transform.localPosition = Vector3.Lerp(iniPos, newPos, t);
				// Distance and height use t*2, so they finish in half of the 0.8 second move. Lerp
				// clamps them after that point.
				scriptSmoothFollow.distance = Mathf.Lerp(iniDist, camDist, t * 2);
				scriptSmoothFollow.height = Mathf.Lerp(iniHeight, camHeight, t * 2);
				Camera.main.transform.eulerAngles = new Vector3(Camera.main.transform.eulerAngles.x, 
					Mathf.SmoothStep(iniRot, camRot, t), Camera.main.transform.eulerAngles.z);
				// The check runs after this frame's values are applied, so a crash leaves the
				// camera part-way through the move.
				if(bCrashCam) yield break;
				
				yield return null;
			}
		}
		
		private IEnumerator CameraStunt(Vector3 newPos, float camDist, float camHeight, float camRot, float duration)
		{
			float t = 0.0f;
			float tempTime = 0f;
			
			Vector3 iniPos = transform.localPosition;		
			
			float iniDist = scriptSmoothFollow.distance;
			float iniHeight = scriptSmoothFollow.height;
			
			// If the current yaw is above 300, the target yaw gets 360 added so SmoothStep turns
			// the short way. For example, 350 to 375 sweeps 25 degrees instead of 335.
			if(Camera.main.transform.eulerAngles.y > 300) camRot += 360;
			
			float iniRot = Camera.main.transform.eulerAngles.y;
			
			while (t < 1.0f) 
			{
				tempTime += Time.deltaTime;
				t = tempTime / duration;
				transform.localPosition = Vector3.Lerp(iniPos, newPos, t);
				scriptSmoothFollow.distance = Mathf.Lerp(iniDist, camDist, t * 3);
				scriptSmoothFollow.height = Mathf.Lerp(iniHeight, camHeight, t * 2);
				Camera.main.transform.eulerAngles = new Vector3(Camera.main.transform.eulerAngles.x, 
					Mathf.SmoothStep(iniRot, camRot, t), Camera.main.transform.eulerAngles.z);
					
				yield return null;
			}
		}
		
		public void NormalCamera()
		{
			StartCoroutine(CameraMove(new Vector3(0f,0f, 0), 8f, 4f, 15f));
		}
	}
