/*
 * Loads a full-screen ad at Start and shows it from Update as soon as it is ready, unless ads are
 * removed.
 */
using UnityEngine;

public class AD_Interstitial : MonoBehaviour
{
	private GoogleMobileAds.Api.InterstitialAd interstitial;
	private GoogleMobileAds.Api.AdRequest request;
    private string adID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

    private void Start() 
	{
		if (GameObject.FindGameObjectWithTag ("Cake").GetComponent<PlayerPrefsData>().GetRemoveAdsStatus ()) 
		{
			return;
		}

		interstitial = new GoogleMobileAds.Api.InterstitialAd(adID);
		request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		interstitial.LoadAd(request);
    }

    void Update () 
	{
		// Also keeps interstitial from being used while null, since Start returns before creating
		// it when ads are removed.
		if (GameObject.FindGameObjectWithTag ("Cake").GetComponent<PlayerPrefsData>().GetRemoveAdsStatus ()) 
		{
			return;
		}

		if (interstitial.IsLoaded ()) 
		{
			interstitial.Show ();
		}

	}

	void OnDestroy() 
	{
		if (interstitial != null)
		{
			interstitial.Destroy ();
		}
	}
}
