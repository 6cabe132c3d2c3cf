// Stand-in for the AdMob plug-in: an interstitial request is answered on the next frame with a
// blank ad.
using System;
using UnityEngine;

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();
	public static AdmobAd Instance() => instance;

	public void LoadInterstitialAd(bool isTesting)
	{
		Engine.Post(() => AdmobAdAgent.OnReceiveAdInterstitial?.Invoke());
	}
}

public static class AdmobAdAgent
{
	public static Action OnReceiveAdInterstitial;
	public static Action<string> OnFailedToReceiveAdInterstitial;
}
