/// <summary>
/// Asks the app store's billing for an SKU and reports the answer to the listener.
/// </summary>
public class PELDERIXInAppPurchases {

	public static void PurchaseItem (string sku, IGSSInAppPurchases listener) {
		if (Billing.Purchase (sku)) {
			listener.PurchaseSuccessful (sku);
		} else {
			listener.PurchaseCanceled (sku);
		}
	}
}
