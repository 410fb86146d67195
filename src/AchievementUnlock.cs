/*
 * Shows a single achievement banner. UnlockAchievement shows only the chosen child of the holder,
 * then a coroutine slides the holder down, holds it, slides it back up and destroys this object.
 */
using System.Collections; 
using System.Collections.Generic;
using UnityEngine;

public class AchievementUnlock : MonoBehaviour {

	public GameObject achievementHolder;
	private GameObject[] achievementObjects;

	void Start () {
		// The object survives scene loads, so the banner can finish its animation while the scene
		// changes.
		DontDestroyOnLoad (gameObject);
	}

	public void UnlockAchievement(int index)
	{
		// The child array is rebuilt on every call, and every child is hidden before the one at
		// index is shown.
		achievementObjects = new GameObject[achievementHolder.transform.childCount];

		for (int i = 0; i < achievementObjects.Length; i++) 
		{
			achievementObjects [i] = achievementHolder.transform.GetChild (i).gameObject;
			achievementObjects [i].SetActive (false);
		}

		achievementObjects [index].SetActive (true);

		StartCoroutine (AchievementAnimation ());
	}

	private IEnumerator AchievementAnimation()
	{
		// Moves the holder 10 units per frame until y is no longer above -150, then snaps it to
		// exactly -150. From y 0 this takes 15 frames.
		while (achievementHolder.transform.localPosition.y > -150)
		{
			achievementHolder.transform.localPosition -= new Vector3(0, 10, 0);
			yield return null;
		}

		achievementHolder.transform.localPosition = new Vector3 (0, -150, 0);

		yield return new WaitForSeconds (1.5f);

		// Moves the holder back up 10 units per frame until y reaches 0, starting after the 1.5
		// second hold.
		while (achievementHolder.transform.localPosition.y < 0)
		{
			achievementHolder.transform.localPosition += new Vector3(0, 10, 0);
			yield return null;
		}

        // Destroy this object once everything is done
		Destroy (gameObject);
	}
}
