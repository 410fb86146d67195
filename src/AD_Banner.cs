/*
 * Keeps a bottom smart banner alive across scenes: LoadBanner waits for saved player data, skips
 * the banner when ads are removed, and OnDestroy releases it.
 */
using UnityEngine;
using System.Collections;

public class AD_Banner : MonoBehaviour 
{
	private GoogleMobileAds.Api.BannerView bannerView;
	private GoogleMobileAds.Api.AdRequest request; 
	private bool bReady;
    private string bannerID = "YOUR_ADMOB_BANNER_UNIT_ID";


    // Use this for initialization
    void Start () 
	{
		// Surviving scene loads keeps one banner for the whole session.
		DontDestroyOnLoad (gameObject);
        StartCoroutine(LoadBanner());
    }

    IEnumerator LoadBanner()
    {
        // The remove-ads flag only means something after the saved data has loaded, so poll each
        // frame until then.
        while (!PlayerPrefsData.bPlayerPrefsLoaded)
            yield return null;

        // CODE TO DISPLAY ADD AFTER PREF LOAD
        if (GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().GetRemoveAdsStatus()) 
        {
            yield break;
        }
        bannerView = new GoogleMobileAds.Api.BannerView(bannerID, GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom);
        request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        bReady = true;
   }

    void OnDestroy () 
	{
		if (bannerView != null)
		{
			bannerView.Destroy ();
		}
	}

	public void ShowAd()
	{
	}

	public void HideAd()
	{
	}
}
