/*
 * Disables its Camera while timeScale is zero and turns it back on when time resumes. Hide
 * deactivates the whole object instead.
 */
using UnityEngine;

public class HideCamera : MonoBehaviour 
{
	// Update is called once per frame
	void Update ()
	{
		if(Time.timeScale == 0 && gameObject.GetComponent<Camera>().enabled == true)
		{
			gameObject.GetComponent<Camera>().enabled = false;
		}
		else if(Time.timeScale != 0 && gameObject.GetComponent<Camera>().enabled == false)
		{
			gameObject.GetComponent<Camera>().enabled = true;
		}
	}

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
