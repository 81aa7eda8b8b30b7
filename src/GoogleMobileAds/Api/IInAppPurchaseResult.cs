namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents an in-app purchase result
    /// </summary>
    public interface IInAppPurchaseResult
    {
        string ProductId
        {
            get;
        }

        /// <summary>
        /// Called once the purchase result has been handled.
        /// </summary>
        void FinishPurchase();
    }
}
