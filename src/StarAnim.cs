/*
 * On enable, hides and rewinds three star objects, then shows and starts the tween for the first
 * iStars of them. This means stars needs at least three entries and iStars can be at most three.
 */
using UnityEngine;

public class StarAnim : MonoBehaviour 
{
	public GameObject[] stars;
	public static int iStars;
	
	void OnEnable()
	{
		for (int i = 0; i < 3; i++)
		{
			stars[i].SetActive(false);
			stars[i].transform.localScale = Vector3.zero;
			stars[i].GetComponent<TweenScale>().ResetToBeginning();
		}
		
		if(iStars > 0)
		{
			for (int i = 0; i < iStars; i++)
			{
				stars[i].SetActive(true);
				stars[i].GetComponent<TweenScale>().enabled = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
