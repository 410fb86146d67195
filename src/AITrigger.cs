/*
 * Routes trigger hits to the AIVehicleController on this object's root. Status-change zones pause
 * the AI drive for half a second, auto-boost pads start a timed boost, and the finish line stops
 * control and slows the body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AITrigger : MonoBehaviour {

    AIVehicleController aiVehicleController;
    
    void Start () {
        aiVehicleController = transform.root.GetComponent<AIVehicleController>();
    }

    void OnTriggerEnter(Collider obj)
    {
        switch (obj.tag)
        {
            case "AIStatusChange":
                StartCoroutine(StopAndMove()); break;

            case "Boost":
                // Only boost objects whose name contains AutoBoost act here, and they must carry
                // an AutoBoost component to supply the duration.
                if (obj.name.Contains("AutoBoost"))
                {
                    aiVehicleController.ActivateAutoBoost(obj.GetComponent<AutoBoost>().boostDuration);
                }
                break;

            case "Finish":
                aiVehicleController.isControllable = false;
                aiVehicleController.bFinished = true;
                aiVehicleController.body.drag = 5f;
                break;
        }
    }

    IEnumerator StopAndMove()
    {
        // At zero, both the wheel torque and the wheel speed cap in FixedUpdate drop to zero until
        // the value is restored.
        aiVehicleController.speed_AI = 0;
        yield return new WaitForSeconds(0.5f);
        aiVehicleController.speed_AI = 1;
    }
}
