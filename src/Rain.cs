using UnityEngine;

public class Rain : MonoBehaviour {

	Material mat;

	// Use this for initialization
	void Start () {
		mat = gameObject.GetComponent<Renderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
		mat.mainTextureOffset += new Vector2(.2f, 1f) * .045f;

		if (mat.mainTextureOffset.y > 1f) {
			mat.mainTextureOffset -= new Vector2(0, 1f);
		}

		if (mat.mainTextureOffset.x > 1f) {
			mat.mainTextureOffset -= new Vector2(1f, 0);
		}


	}
}
