using UnityEngine;

public class TempTimer : MonoBehaviour 
{
	float timer;
	UILabel timerText;
	// Use this for initialization
	void Start () 
	{
		timerText = GetComponent<UILabel>();
		timer = 60;
	}
	
	// Update is called once per frame
	void Update () 
	{
		timer -= Time.deltaTime;
		timerText.text = timer+"";
	}
}
