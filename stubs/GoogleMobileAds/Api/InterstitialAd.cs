// Stand-in of the mobile ads plug-in: only the members the game calls. No ad service is reachable
// here, so every load fails with a message.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request)
        {
            Debug.Log("Interstitial requested: " + adUnitId);
            OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad service reachable" });
        }

        public bool IsLoaded() => false;

        public void Show() => Debug.Log("Interstitial shown: " + adUnitId);
    }
}
