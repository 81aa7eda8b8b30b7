using UnityEngine;


namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a custom in-app purchase for the current Android or iOS platform.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        /// <summary>
        /// Reports how the purchase ended, as one of the PurchaseResolutionType values.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
