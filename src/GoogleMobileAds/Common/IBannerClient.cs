using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Internal, so only code in the same assembly can implement or use this banner contract. The
    /// events report load, failure, open, close and leaving the app. The methods create, load,
    /// show, hide and destroy the banner view.
    /// </summary>
    internal interface IBannerClient
    {
        // Ad Callback fired when the ad is loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Ad Callback fired when the ad failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Ad Callback fired when the ad is opened.
        event EventHandler<EventArgs> OnAdOpening;

        // Ad Callback fired when the ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Ad Callback fired when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
