/*
 * Declares the product and store enums, and the callback interface that hears about purchase
 * success or cancel by SKU.
 */
using UnityEngine;

public enum ProductType{
	Consumable,
	NonConsumable
}
public enum Platform{
	Google = 41,
	Apple = 42,
	Amazon = 43
}
public interface IGSSInAppPurchases{
	void PurchaseSuccessful (string sku);
	void PurchaseCanceled (string sku);
}
