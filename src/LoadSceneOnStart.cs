/*
 * Shows a native ad, then immediately loads scene 1.
 */
using UnityEngine;

public class LoadSceneOnStart : MonoBehaviour
{
        void Start()
        {
		VivoSDKManager.Inst.ShowNativeAd ();
		Application.LoadLevel (1);
        }



}
