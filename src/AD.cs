/*
 * Loads an interstitial ad on RequestInterstitial and shows it on ShowInterstitial, but only once
 * the plug-in reports it loaded; a failed load is only logged.
 */
using UnityEngine;
using GoogleMobileAds.Api;

// Interstitial ads.
public class AD : MonoBehaviour
{
	[SerializeField]
	string interstitialUnitId = "interstitial";
	
	private InterstitialAd interstitial;
	
	public void RequestInterstitial()
	{
		// Each request replaces the ad object from the last request.
		interstitial = new InterstitialAd(interstitialUnitId);
		interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}
	
	public void ShowInterstitial()
	{
		if(interstitial != null && interstitial.IsLoaded())
			interstitial.Show();
	}
	
	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("Interstitial failed to load: " + args.Message);
	}
}
