/*
 * Emits dust from its first child at 4 particles per second while its trigger overlaps a collider
 * whose name contains Ground. Otherwise the rate is zero.
 */
using UnityEngine;

public class DustEmitter : MonoBehaviour 
{
	public static bool emitDust;
	bool entered;
	ParticleSystem particles;

	// Use this for initialization
	void Start () 
	{	
		emitDust = false;
		entered = false;
		particles = transform.GetChild(0).GetComponent<ParticleSystem>();
		particles.emissionRate = 0f;
	}
	
	// Update is called once per frame
	void Update () {

		if(entered)
		{
            particles.emissionRate = 4f;
		}
		else
		{
			particles.emissionRate = 0f;	
		}	
	}
	
	void OnTriggerEnter(Collider obj)
	{
		// Touching two Ground colliders and then leaving one clears the flag, because the flag is
		// a bool and not a count.
		if(obj.name.Contains("Ground")) entered = true;
	}
	
	void OnTriggerExit(Collider obj)
	{
		if(obj.name.Contains("Ground")) entered = false;
	}
}
