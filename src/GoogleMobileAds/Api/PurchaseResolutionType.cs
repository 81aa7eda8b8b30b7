/*
 * Lists the outcomes that a custom in-app purchase can be recorded with.
 */
namespace GoogleMobileAds.Api
{
    public enum PurchaseResolutionType
    {
        Failure,

        Success,

        Cancelled,

        InvalidProduct
    }
}
