/*
 * When the body trigger leaves this zone, the BGs object's BGControl is told to shift this
 * trigger's tile forward if the body left to the right, and backward otherwise.
 */
using UnityEngine;

public class BGTrigger : MonoBehaviour {

    public int bgNum;
    
    void OnTriggerExit (Collider obj)
    {
        if (obj.tag == "BodyTrigger")
        {
            if (obj.transform.position.x > transform.position.x)
            {
                GameObject.Find("BGs").GetComponent<BGControl>().MoveBG(bgNum, true);
            }
            else
            {
                GameObject.Find("BGs").GetComponent<BGControl>().MoveBG(bgNum, false);
            }
        }
    }
}
