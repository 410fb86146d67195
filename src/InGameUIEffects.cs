/*
 * Flies a boost icon across the UI toward the boost bar, then calls BoostPicked on the player's
 * vehicle; BoostCollected starts each run of the effect.
 */
using UnityEngine;
using System.Collections;
public class InGameUIEffects : MonoBehaviour {
	public GameObject boostIcon;
	public Transform boostBar;
	private Vector3 boostEffectSpeed;
	private Vector3 boostInitialPos;
	// Use this for initialization
	void Start () {
		boostInitialPos = boostIcon.transform.localPosition;
		// Direction from the icon to the bar, scaled to 20 local units, is the step added to the
		// icon every frame.
		boostEffectSpeed = Vector3.Normalize(new Vector3(boostBar.localPosition.x - boostIcon.transform.localPosition.x,
														boostBar.localPosition.y - boostIcon.transform.localPosition.y,
														boostBar.localPosition.z - boostIcon.transform.localPosition.z))*20;
		boostIcon.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void BoostCollected(){
		StartCoroutine(BoostEffect());
	}
	
	IEnumerator BoostEffect(){
		boostIcon.transform.localPosition = boostInitialPos;
		boostIcon.SetActive(true);
		boostIcon.transform.localScale = Vector3.one;
		// Movement stops once the icon's x passes the bar's x; if the bar is not to the right of
		// the start position, the loop ends at once.
		while(boostIcon.transform.localPosition.x < boostBar.localPosition.x){
			boostIcon.transform.localPosition += boostEffectSpeed;
			yield return null;
		}
		// Waits frame by frame until an object tagged Player exists before crediting the boost.
		while(GameObject.FindGameObjectWithTag("Player") == null){
			yield return null;
		}
		VehicleController vehicleController = GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleController>();
		vehicleController.BoostPicked();
		// The scale is reset to one at the start of every run, so halving it here only lasts until
		// the next boost.
		boostIcon.transform.localScale = Vector3.one/2;
		boostIcon.SetActive(false);
	}
}
