namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Implemented by the app to receive each custom in-app purchase and decide how to resolve it.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes an event generated when the user has made an in-app purchase to buy a feature
        /// or additional content for an app.
        /// </summary>
        /// <param name="purchase">The object representing the in-app purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
