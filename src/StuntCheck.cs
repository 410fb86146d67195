/*
 * Counts obstacle-tagged colliders currently inside this trigger and keeps the shared static
 * VehicleController.bStuntCrash flag raised while at least one still overlaps.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class StuntCheck : MonoBehaviour
{
    int triggerCount = 0;

    void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "Obstacle")
        {
            triggerCount++;
            VehicleController.bStuntCrash = true;
            Debug.Log("Enter: " + obj.name + "\tCount: " + triggerCount);
        }
    }

    void OnTriggerExit(Collider obj)
    {
        if (obj.tag == "Obstacle")
        {
            triggerCount--;
            // With two obstacles inside, the first exit leaves the flag set and only the last exit
            // clears it.
            if (triggerCount <= 0)
                VehicleController.bStuntCrash = false;
            Debug.Log("Exit: " + obj.name + "\tCount: " + triggerCount);
        }
    }
}
