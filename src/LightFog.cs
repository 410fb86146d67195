/*
 * Stretches a fog quad along this object's right axis and shortens it when a raycast hits
 * something. The child's material texture scale follows the stretch, so the texture is not
 * distorted.
 */
using UnityEngine;

public class LightFog : MonoBehaviour {

    Material mat;
    float length; // From pivot to x scale
    float initialFogLength;
    float newFogLength;

    // Use this for initialization
    void Start ()
    {
        mat = transform.GetChild(0).GetComponent<Renderer>().material;
        // The reach is three quarters of the child's x scale. Because right is a unit vector,
        // initialFogLength equals this value.
        length = transform.GetChild(0).localScale.x * 0.75f;
        initialFogLength = Vector3.Distance(transform.position, transform.position + transform.right * length);
    }
	
	// Update is called once per frame
	void Update ()
    {
        Debug.DrawLine(transform.position, transform.position + transform.right * length);
        RaycastHit hit;

        if (Physics.Raycast(transform.position, transform.right, out hit, length))
        {
            newFogLength = Vector3.Distance(transform.position, hit.point);
            // Example: with a length of 3 and a hit at 1.5, the x scale becomes 1.5 / 3 × 0.75 =
            // 0.375.
            transform.localScale = new Vector3(newFogLength / initialFogLength * 0.75f, 1, 1);
        }
        else
        {
            // With no hit, the scale goes back to one on all axes rather than to the shortened
            // value.
            transform.localScale = Vector3.one;
        }

        mat.mainTextureScale = transform.localScale;
    }
}
