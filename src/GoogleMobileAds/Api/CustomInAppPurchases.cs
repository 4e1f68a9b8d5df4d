using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary> Gender of the user. </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0 and therefore the default.
        /// </summary>
        Unknown,

        Male,

        Female
    }

    /// <summary> Custom in-app purchase object. </summary>
    public interface ICustomInAppPurchase
    {
        /// Gets the product ID of an in app purchase product.
        string ProductId { get; }

        /// Records a check result for a custom in-app purchase.
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
