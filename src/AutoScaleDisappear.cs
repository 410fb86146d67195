/*
 * Each time the object is enabled, it restarts its TweenScale from the beginning and plays a menu
 * sound. It then deactivates itself after about one second of frame time.
 */
using UnityEngine;

public class AutoScaleDisappear : MonoBehaviour 
{
    private float fTimer;

    void OnEnable()
    {
        ResetScale();
    }
	public void ResetScale()
	{
		gameObject.GetComponent<TweenScale>().ResetToBeginning();
		gameObject.GetComponent<TweenScale>().enabled = true;
        fTimer = 1;
        GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>().Play_MenuSound(3);
	}
	
	// Update is called once per frame
	void Update () 
	{
        // fTimer counts down from 1 by Time.deltaTime. When it reaches zero, the object hides, the
        // tween is rewound, and the timer is reset, so the next OnEnable starts from a clean
        // state.
        if (fTimer <= 0)
        {
            gameObject.SetActive(false);
            gameObject.GetComponent<TweenScale>().ResetToBeginning();
            fTimer = 1;
        }
        else fTimer -= Time.deltaTime;
	}
}
