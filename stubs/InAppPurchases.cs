// Stand-in for the billing service (PELDERIXInAppPurchases and its listener IGSSInAppPurchases): it
// sells nothing. Every purchase answers unpaid; only a test's own call may set paid.
using UnityEngine;

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful (string id);
	void PurchaseFailed (string id);
}

public class PELDERIXInAppPurchases
{
	public class SKU
	{
		public string ID;
	}

	public static PELDERIXInAppPurchases instance = new PELDERIXInAppPurchases ();
	/// <summary>Set by tests alone.</summary>
	public static bool paid;

	/// <summary>Remove ads at 0, all levels at 2.</summary>
	public SKU[] SKUS = { new SKU { ID = "remove_ads" }, new SKU { ID = "item_1" }, new SKU { ID = "unlock_all_levels" } };

	public static void PurchaseItem (string id, IGSSInAppPurchases listener)
	{
		Debug.Log ("Purchase " + id + (paid ? ": paid" : ": not paid"));
		if (paid) {
			listener.PurchaseSuccessful (id);
		} else {
			listener.PurchaseFailed (id);
		}
	}
}
