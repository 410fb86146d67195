/*
 * Plays its scale and position tweens when enabled. DisableGameObject hides the object and rewinds
 * both tweens so the next enable plays them again.
 */
using UnityEngine;

public class Popup : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		
	}
	void OnEnable()
	{
		gameObject.GetComponent<TweenScale>().enabled = true;
		gameObject.GetComponent<TweenPosition>().enabled = true;
	}
	public void DisableGameObject()
	{
		gameObject.SetActive(false);
		gameObject.GetComponent<TweenScale>().ResetToBeginning();
		gameObject.GetComponent<TweenPosition>().ResetToBeginning();
	}
}
