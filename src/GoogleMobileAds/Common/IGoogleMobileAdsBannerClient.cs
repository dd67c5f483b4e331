#region

using GoogleMobileAds.Api;

#endregion

namespace GoogleMobileAds.Common
{
    /// <summary> IGoogleMobileAdsBannerClient Interface.
    ///
    /// The IGoogleMobileAdsBannerClient interface outlines a banner client for Google Mobile Ads.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary> Create a Banner ad.</summary>
        /// <param name="adUnitId">The Ad Unit ID for the ad to be loaded.</param>
        /// <param name="adSize">The size of the ad to be loaded.</param>
        /// <param name="position">The vertical position on the screen where the banner will be
        /// displayed.</param>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary> Loads an ad. </summary>
        /// <param name="request">The request to be sent for loading an ad.</param>
        void LoadAd(AdRequest request);

        /// <summary> Show the banner view. </summary>
        void ShowBannerView();

        /// <summary> Hide the banner view. </summary>
        void HideBannerView();

        /// <summary> Destroys the banner view. </summary>
        void DestroyBannerView();
    }
}
