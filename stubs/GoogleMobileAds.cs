// Stand-in for the Google Mobile Ads SDK: only the names the scripts use.
namespace GoogleMobileAds.Api {
	public enum PurchaseResolutionType {
	}
}

namespace GoogleMobileAds.Common {
}
