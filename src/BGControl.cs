/*
 * Manages looping background scenery made of two child tiles per theme. SetBG resets every theme's
 * tiles to their stored positions, shows one theme chosen by level, and records the offset between
 * its two tiles. BGTrigger then calls MoveBG to leapfrog one tile past the other.
 */
using UnityEngine;

public class BGControl : MonoBehaviour {

    /// <summary>
    /// The three arrays are indexed together. Each bg entry needs at least two children, and the
    /// initialPos arrays must be at least as long as bg.
    /// </summary>
    public GameObject[] bg = new GameObject[5];
    public Vector3[] initialPos1 = new Vector3[5];
    public Vector3[] initialPos2 = new Vector3[5];

    Transform curBG1;
    Transform curBG2;

    Vector3 moveAmount;

    int curBGNum;

    void Start ()
    {
        SetBG();
    }

    void Update ()
    {

    }

    public void SetBG()
    {
        // Initialize pos of bgs
        for (int i = 0; i < bg.Length; i++)
        {
            bg[i].transform.GetChild(0).position = initialPos1[i];
            bg[i].transform.GetChild(1).position = initialPos2[i];
            bg[i].SetActive(false);
        }

        // Levels fall into bands of six: levels 0–5 use bg[0], 6–11 use bg[1], and so on. For
        // example, level 13 selects bg[2], and 24 or more selects bg[4].
        if (GlobalVars.iCurrentLevel < 6)
        {
            bg[0].SetActive(true);
            curBG1 = bg[0].transform.GetChild(0).transform;
            curBG2 = bg[0].transform.GetChild(1).transform;
            curBGNum = 0;
        }
        else if (GlobalVars.iCurrentLevel < 12)
        {
            bg[1].SetActive(true);
            curBG1 = bg[1].transform.GetChild(0).transform;
            curBG2 = bg[1].transform.GetChild(1).transform;
            curBGNum = 1;
        }
        else if (GlobalVars.iCurrentLevel < 18)
        {
            bg[2].SetActive(true);
            curBG1 = bg[2].transform.GetChild(0).transform;
            curBG2 = bg[2].transform.GetChild(1).transform;
            curBGNum = 2;
        }
        else if (GlobalVars.iCurrentLevel < 24)
        {
            bg[3].SetActive(true);
            curBG1 = bg[3].transform.GetChild(0).transform;
            curBG2 = bg[3].transform.GetChild(1).transform;
            curBGNum = 3;
        }
        else
        {
            bg[4].SetActive(true);
            curBG1 = bg[4].transform.GetChild(0).transform;
            curBG2 = bg[4].transform.GetChild(1).transform;
            curBGNum = 4;
        }

        // This is the spacing between the two tiles, reused by MoveBG to place one tile a fixed
        // step from the other.
        moveAmount = curBG2.transform.position - curBG1.transform.position;
    }

    public void MoveBG (int num, bool front)
    {
        Vector3 moveDirection;

        if (front)
        {
            moveDirection = moveAmount;
        }
        else
        {
            moveDirection = moveAmount * -1;
        }

        if (num == 1)
        {
            // Example: with tile 1 at x 0 and an offset of 20, moving forward puts tile 2 at x 20,
            // and moving backward puts it at x -20.
            curBG2.position = curBG1.position + moveDirection;
        }
        else
        {
            curBG1.position = curBG2.position + moveDirection;
        }
    }
}
