using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lightning : MonoBehaviour {
	//lightnings-------------------
	GameObject[] lightningObj;
	GameObject[] light_normal;
	GameObject[] light_glow;
	float[] iniScaleX;
	float[] iniScaleY;
	//time-------------------------
	float[] timer;
	float timerMin = 1f;
	float timerMax = 10f;
	//function---------------------
	bool[] playing;
	//number of lightnings---------
	int count;


	// Use this for initialization
	void Start () {
		count = transform.childCount;
		//Create new arrays--------
		lightningObj = new GameObject[count];
		light_normal = new GameObject[count];
		light_glow = new GameObject[count];
		iniScaleX = new float[count];
		iniScaleY = new float[count];
		timer = new float[count];
		playing = new bool[count];

		//Store Sprites in array---
		for (int i = 0; i < count; i ++) {
			//GameObject Reference
			lightningObj[i] = transform.GetChild(i).gameObject;
			light_normal[i] = lightningObj[i].transform.GetChild(0).gameObject;
			light_glow[i] = lightningObj[i].transform.GetChild(1).gameObject;
			
			//Visible-False
			light_normal[i].SetActive (false);
			light_glow[i].SetActive (false);

			//Get initial values
			iniScaleX[i] = lightningObj[i].transform.localScale.x;
			iniScaleY[i] = lightningObj[i].transform.localScale.y;

			//Timer
			timer[i] = Random.Range(timerMin, timerMax);
			playing[i] = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		//Delta Time
		float d = Time.deltaTime;

		//Loop to check lightnings
		for (int i = 0; i < count; i ++) {
			//Timer----------------
			if(timer[i] > 0f) {
				//Time is passing
				timer[i] -= d;

			//Show lightning
			} else if(!playing[i]){
				StartCoroutine(ShowLightning(i));

			}
		}
	}

	IEnumerator ShowLightning(int index) {
		playing[index] = true;

		//Set position randomly
		lightningObj[index].transform.position = new Vector3(Random.Range(-425, 890), Random.Range(250, 365), 560);
		lightningObj[index].transform.eulerAngles = new Vector3(0, 0, Random.Range(-60, 60));
		lightningObj[index].transform.localScale = new Vector3(Random.Range (1f, 2f) * iniScaleX[index],  Random.Range (1f, 1.4f) * iniScaleY[index], 1);

		//Show lightning
		light_normal[index].SetActive (true);
		for (int i = 0; i < 4; i ++) {
			light_glow[index].SetActive(!light_glow[index].activeSelf);

			yield return new WaitForSeconds (0.07f);
		}
		//Hide lightning
		light_glow[index].SetActive (false);
		light_normal[index].SetActive (false);

		//Timer
		timer[index] = Random.Range(timerMin, timerMax);
		playing[index] = false;
	}
}
