/*
 * Makes the first child flash. Enabling resets the 0.12 s timer, and Update then toggles the child
 * each time the timer runs out, for as long as the object is active. Blink is a fixed-length
 * version that hides the object afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlinkObject : MonoBehaviour {

    public int blinkCount = 3;

    GameObject blinkObj;
    float blinkTimer;
    float blinkDefaultTimer;

    void OnEnable ()
    {
        blinkObj = transform.GetChild(0).gameObject;
        blinkTimer = blinkDefaultTimer = 0.12f;
    }

    void Update ()
    {
        if(blinkTimer <= 0)
        {
            blinkObj.SetActive(!blinkObj.activeSelf);
            blinkTimer = blinkDefaultTimer;
        }
        else
        {
            blinkTimer -= Time.deltaTime;
        }
    }

    IEnumerator Blink ()
    {
        blinkObj.SetActive(false);

        // Blink
        for (int i = 0; i < blinkCount * 2; i++)
        {
            blinkObj.SetActive(!blinkObj.activeSelf);
            yield return new WaitForSeconds(0.12f);
        }

        blinkObj.SetActive(false);

        gameObject.SetActive(false);
    }
}
