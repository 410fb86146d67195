/*
 * Picks one random material on enable and applies it either to children of listed parents, to its
 * own renderer, or to an explicit renderer list.
 */
using UnityEngine;

public class RandomMaterial : MonoBehaviour {
	public Material[] materials;
	public Renderer[] renderers;
	public bool autoGetRenderer;
	public Transform[] parents;

	void OnEnable() {
	
		// Integer Range excludes the max, so i runs 0 to Length-1.
		int i = Random.Range (0, materials.Length);

		if (autoGetRenderer) {
			
			if (parents.Length > 0) {
				for (int j = 0; j < parents.Length; j ++) {
					
					// Visits direct children only; deeper descendants keep their material.
					foreach (Transform c in parents[j]) {
						if(c.GetComponent<Renderer>()) {
							c.GetComponent<Renderer>().material = materials[i];
						}
					}
				}
			} else {
				transform.GetComponent<Renderer>().material = materials[i];
			}

		} else {
			for(int j = 0; j < renderers.Length; j ++) {
				renderers[j].material = materials[i];
			}
		}
	}
}
