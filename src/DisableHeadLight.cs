using UnityEngine;

public class DisableHeadLight : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		if(GlobalVars.iCurrentLevel > 5)gameObject.SetActive(false);
	}
}
