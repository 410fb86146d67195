/*
 * Turns on paired left and right firework emitters as a celebration: Start hides them all,
 * StartFireworks reveals one pair every half second, and StopFireworks hides them again.
 */
using UnityEngine;
using System.Collections;

public class FireworksStarter : MonoBehaviour 
{
	public ParticleEmitter[] leftFireworks;
	public ParticleEmitter[] rightFireworks;
	
	void Start ()
	{
		for (int i = 0; i < leftFireworks.Length; i++) 
		{
			leftFireworks [i].gameObject.SetActive (false);
			rightFireworks[i].gameObject.SetActive(false);
		}
	}

	public void StartFireworks () 
	{
		StartCoroutine (FireworksDisplay());
	}

	public void StopFireworks ()
	{
		StopAllCoroutines ();
		for (int i = 0; i < leftFireworks.Length; i++) 
		{
			leftFireworks [i].gameObject.SetActive (false);
			rightFireworks[i].gameObject.SetActive(false);
		}
	}

	private IEnumerator FireworksDisplay ()
	{
		// Pairs share an index, so each rightFireworks entry fires together with the left one at
		// the same position.
		for (int i = 0; i < leftFireworks.Length; i++) 
		{
			leftFireworks [i].gameObject.SetActive(true);
			rightFireworks[i].gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
		}
	}
}
