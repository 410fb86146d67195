/*
 * Swaps an intact model for a group of pieces when something touches it. When breaking is enabled,
 * it gives each piece a light rigidbody so the pieces fall apart, plays a sound, and counts a task
 * for the player.
 */
using UnityEngine;

public class BreakObject : MonoBehaviour {

    public GameObject single;
    public GameObject pieceGroup;
    public bool bBreak = true;
    public OneShots soundType;

    GameObject[] pieces;

	void Start ()
    {
        single.SetActive(true);
        pieceGroup.SetActive(false);

        if(bBreak)
        {
            // The piece list is filled only when bBreak is set, which matches the only call to
            // BreakPieces below.
            pieces = new GameObject[pieceGroup.transform.childCount];

            for (int i = 0; i < pieces.Length; i++)
            {
                pieces[i] = pieceGroup.transform.GetChild(i).gameObject;
            }
        }

    }

    void OnTriggerEnter (Collider obj)
    {
        // Obstacles are ignored, and the object breaks only while its renderer is visible to some
        // camera.
        if (obj.tag != "Obstacle" && gameObject.GetComponent<Renderer>().isVisible)
        {
            GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>().Play_OneShots((int)soundType);

            single.SetActive(false);
            pieceGroup.SetActive(true);

            if(bBreak)
            {
                BreakPieces();

                // Only collisions whose root object is tagged Player count toward the BreakObjects
                // task.
                if(obj.transform.root.tag == "Player")
                    GameObject.FindGameObjectWithTag("GameController").GetComponent<TaskManager>().IncrementTaskCounter(TaskList.BreakObjects);
            }

            // The object is deactivated after the swap, so it cannot trigger a second time.
            gameObject.SetActive(false);
        }
    }

    void BreakPieces()
    {
        for (int i = 0; i < pieces.Length; i++)
        {
            pieces[i].AddComponent<Rigidbody>();
            // Each piece gets a 0.05 mass body; this component never removes those bodies.
            pieces[i].GetComponent<Rigidbody>().mass = 0.05f;
        }
    }

}
