/*
 * Shows a full-screen ad on some level-complete screens, using a static counter shared by all
 * instances so that only every third screen requests one.
 */
using UnityEngine;

public class AD_LevelComplete : MonoBehaviour 
{
	private GoogleMobileAds.Api.InterstitialAd interstitial;
	private GoogleMobileAds.Api.AdRequest request;
	private bool bLoadAd;
    private string adID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

    static int iLevelCompleteCount = 0; // STOP PLAYER SEEING TO MANY ADS

    // Use this for initialization
    void Start () 
	{
		if (GameObject.FindGameObjectWithTag ("Cake").GetComponent<PlayerPrefsData>().GetRemoveAdsStatus ()) 
		{
			return;
		}

		// Counts 1 and 2 return early and count 3 loads an ad; the counter resets only once the ad
		// shows, so an ad that never loaded is requested again on the next screen.
		iLevelCompleteCount ++;
		if (iLevelCompleteCount < 3) 
		{
			return;
		}
		interstitial = new GoogleMobileAds.Api.InterstitialAd(adID);
		request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		interstitial.LoadAd(request);
		bLoadAd = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (GameObject.FindGameObjectWithTag ("Cake").GetComponent<PlayerPrefsData>().GetRemoveAdsStatus ()) 
		{
			return;
		}
		if (!bLoadAd) 
		{
			return;
		}
		if (interstitial.IsLoaded ()) 
		{
			interstitial.Show ();
            iLevelCompleteCount = 0;
		}
	}

	void OnDestroy() 
	{
		// bLoadAd is true only when an ad was created.
		if (bLoadAd) 
		{
			interstitial.Destroy ();
		}
	}
}
