// Stand-in for the Google Mobile Ads plug-in: no network; a load succeeds at once and each call is logged.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdSize { SmartBanner }

	public enum AdPosition { Bottom }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class InterstitialAd
	{
		readonly string unitId;
		bool loaded;
		public InterstitialAd(string unitId) { this.unitId = unitId; }
		/// <summary>
		/// The request is ignored, unlike the real plug-in, which sends the request's targeting
		/// with the load.
		/// </summary>
		public void LoadAd(AdRequest request) { loaded = true; Debug.Log("[ads] interstitial loaded: " + unitId); }
		public bool IsLoaded() => loaded;
		public void Show() { loaded = false; Debug.Log("[ads] interstitial shown: " + unitId); }
		public void Destroy() => Debug.Log("[ads] interstitial destroyed: " + unitId);
	}

	public class BannerView
	{
		readonly string unitId;
		public BannerView(string unitId, AdSize size, AdPosition position)
		{
			this.unitId = unitId;
			Debug.Log($"[ads] banner {size} at {position}: {unitId}");
		}
		public void LoadAd(AdRequest request) => Debug.Log("[ads] banner loaded: " + unitId);
		public void Destroy() => Debug.Log("[ads] banner destroyed: " + unitId);
	}
}
