/*
 * Holds the boost length in seconds that AITrigger hands to an AI vehicle.
 */
using UnityEngine;

public class AutoBoost : MonoBehaviour {

    public float boostDuration = 0.5f;
}
