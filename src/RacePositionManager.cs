/*
 * Shows the player's race position by keeping exactly one child of a display parent active. It
 * also reports that parent's x position for use elsewhere.
 */
using UnityEngine;

public class RacePositionManager : MonoBehaviour {

    public Transform positionDisplayParent;
    private GameObject[] positionsDisplay;
    /// <summary>
    /// Stays false until Start has cached the children, so SetPosition calls made before then do
    /// nothing.
    /// </summary>
    private bool isReady;

	void Start () {
        positionsDisplay = new GameObject[positionDisplayParent.childCount];
        for (int i = 0; i < positionsDisplay.Length; i++)
        {
            positionsDisplay[i] = positionDisplayParent.GetChild(i).gameObject;
            positionsDisplay[i].SetActive(false);
        }
        isReady = true;
	}

    public void SetPosition(int pos)
    {
        if (isReady)
        {
            // Skips the work when that position is already showing. Otherwise it hides every entry
            // and then shows the one requested.
            if (!positionsDisplay[pos].activeSelf)
            {
                for (int i = 0; i < positionsDisplay.Length; i++)
                {
                    positionsDisplay[i].SetActive(false);
                }
                positionsDisplay[pos].SetActive(true);
            }
        }
    }

    public float GetVehiclePos()
    {
        // Unity's overloaded bool test is false for a missing or destroyed Transform, and in that
        // case the method returns 1.
        if(positionDisplayParent)
            return positionDisplayParent.position.x;
        else
        {
            return 1;
        }
        
    }
}
