// Stand-in for the Vivo ads SDK: each call is logged; ExitGame stands for the SDK's exit dialog, confirmed.
using System;
using UnityEngine;

public class VivoSDKManager
{
	public static VivoSDKManager Inst { get; } = new VivoSDKManager();

	public void ShowBannerAd() => Debug.Log("[vivo] banner ad");
	public void ShowInterstialAd(int type) => Debug.Log("[vivo] interstitial ad " + type);
	public void ShowNativeAd() => Debug.Log("[vivo] native ad");

	public void ExitGame(Action<bool> onResult)
	{
		Debug.Log("[vivo] exit dialog: confirmed");
		onResult(true);
	}
}
