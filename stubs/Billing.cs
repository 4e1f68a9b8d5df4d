// Stand-in for the app store's billing service: there is no store here, so every purchase answers
// unpaid. Only a test's own call to MarkPaid makes an SKU paid.
using System.Collections.Generic;

public static class Billing {
	internal static readonly HashSet<string> paid = new HashSet<string> ();

	public static bool Purchase (string sku) {
		return paid.Contains (sku);
	}

	public static void MarkPaid (string sku) {
		paid.Add (sku);
	}
}
