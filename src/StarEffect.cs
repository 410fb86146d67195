using UnityEngine;

public class StarEffect : MonoBehaviour {
	GameObject star;
	float alpha = 1f;

	// Use this for initialization
	void Start () {
		star = transform.GetChild(0).gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		//reduce alpha
		alpha -= Time.deltaTime * 4f;

		//apply color
		star.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 1, 1, alpha));

		if (alpha <= .85f) {
			star.transform.localScale = new Vector3(alpha+0.15f, alpha+0.15f, alpha+0.15f);
		}

		//destroy
		if (alpha <= 0f)
			Destroy (gameObject);
	}
}
