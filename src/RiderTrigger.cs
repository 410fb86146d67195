/*
 * On the player's rider: touching the ground crashes the vehicle, an auto-boost pad boosts it,
 * and the finish ends the race in the place after the AI vehicles already finished.
 */
using System.Linq;
using UnityEngine;

public class RiderTrigger : MonoBehaviour
{
	public static bool bFinishBarrel;

	void Start()
	{
		bFinishBarrel = false;
	}

	void OnTriggerEnter(Collider obj)
	{
		switch (obj.tag)
		{
			case "Ground":
				VehicleController.crash = true;
				break;

			case "Boost":
				if (obj.name.Contains("AutoBoost"))
					transform.root.GetComponent<VehicleController>().ActivateAutoBoost(obj.GetComponent<AutoBoost>().boostDuration);
				break;

			case "Finish":
				bFinishBarrel = true;
				GlobalVars.raceEndPos = 1 + FindObjectsOfType<AIVehicleController>().Count(ai => ai.bFinished);
				GameObject.FindGameObjectWithTag("GameController").GetComponent<InGameScript>().SetFinishStatus(true);
				break;
		}
	}
}
