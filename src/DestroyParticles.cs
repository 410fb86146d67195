using UnityEngine;

public class DestroyParticles : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{
		if(!gameObject.GetComponent<ParticleSystem>().isPlaying)
		{
			Destroy(gameObject);
		}
	}
}
