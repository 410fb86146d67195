/*
 * Spawns each of two prefabs at the origin on enable, unless an object with the matching tag
 * already exists.
 */
using UnityEngine;

public class CheckOneInstancePrefabs : MonoBehaviour {
	public GameObject globalVars;
	public GameObject sound;

	void OnEnable() {
		// The globalVars prefab is checked through the "Cake" tag.
		if (!GameObject.FindGameObjectWithTag ("Cake")) {
			Instantiate(globalVars, Vector3.zero, Quaternion.identity);
		}

		if (!GameObject.FindGameObjectWithTag ("Sound")) {
			Instantiate(sound, Vector3.zero, Quaternion.identity);
		}
	}
}
