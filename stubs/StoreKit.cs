// Stands in for the StoreKit in-app billing plugin (StoreKitBinding, StoreKitManager, StoreKitProduct).
// It answers unpaid: canMakePayments is false, a product request and a purchase fail, a restore finishes
// with nothing. Only a test's own call to StoreKitBinding.TestSetPaying(true) makes billing available;
// then purchases succeed and a restore gives back what was bought.
using System;
using System.Collections.Generic;

public class StoreKitProduct
{
	public string productIdentifier;

	public override string ToString()
	{
		return "productIdentifier: " + productIdentifier;
	}
}

public static class StoreKitManager
{
	public static event Action<string, string, int> purchaseSuccessful;
	public static event Action<string> purchaseCancelled;
	public static event Action<string> purchaseFailed;
	public static event Action<string> receiptValidationFailed;
	public static event Action<string> receiptValidationRawResponseReceived;
	public static event Action receiptValidationSuccessful;
	public static event Action<List<StoreKitProduct>> productListReceived;
	public static event Action<string> productListRequestFailed;
	public static event Action<string> restoreTransactionsFailed;
	public static event Action restoreTransactionsFinished;

	internal static void RaisePurchaseSuccessful(string a_id) { purchaseSuccessful?.Invoke(a_id, "receipt-" + a_id, 1); }
	internal static void RaisePurchaseFailed(string a_error) { purchaseFailed?.Invoke(a_error); }
	internal static void RaiseReceiptValidation(bool a_ok)
	{
		if (a_ok) receiptValidationSuccessful?.Invoke();
		else receiptValidationFailed?.Invoke("Billing is not available");
	}
	internal static void RaiseProductList(List<StoreKitProduct> a_list) { productListReceived?.Invoke(a_list); }
	internal static void RaiseProductListFailed(string a_error) { productListRequestFailed?.Invoke(a_error); }
	internal static void RaiseRestoreFinished() { restoreTransactionsFinished?.Invoke(); }

	// Drops every subscriber (for StandIns.Reset).
	internal static void Clear()
	{
		purchaseSuccessful = null; purchaseCancelled = null; purchaseFailed = null;
		receiptValidationFailed = null; receiptValidationRawResponseReceived = null; receiptValidationSuccessful = null;
		productListReceived = null; productListRequestFailed = null;
		restoreTransactionsFailed = null; restoreTransactionsFinished = null;
	}
}

public static class StoreKitBinding
{
	static bool s_paying;
	static List<string> s_bought = new List<string>();

	// What purchaseProduct was asked for, in order.
	public static readonly List<string> PurchaseRequests = new List<string>();

	// Test hook: make billing available and purchases complete (true), or unpaid again (false).
	public static void TestSetPaying(bool a_paying)
	{
		s_paying = a_paying;
	}

	public static bool canMakePayments()
	{
		return s_paying;
	}

	public static void requestProductData(string a_productId)
	{
		if (s_paying)
		{
			StoreKitManager.RaiseProductList(new List<StoreKitProduct> { new StoreKitProduct { productIdentifier = a_productId } });
		}
		else
		{
			StoreKitManager.RaiseProductListFailed("Billing is not available");
		}
	}

	public static void purchaseProduct(string a_productId, int a_quantity)
	{
		PurchaseRequests.Add(a_productId);
		if (!s_paying)
		{
			StoreKitManager.RaisePurchaseFailed("Billing is not available");
			return;
		}
		s_bought.Add(a_productId);
		StoreKitManager.RaisePurchaseSuccessful(a_productId);
	}

	public static void validateReceipt(string a_receipt, bool a_isTest)
	{
		StoreKitManager.RaiseReceiptValidation(s_paying);
	}

	public static void restoreCompletedTransactions()
	{
		foreach (string id in s_bought.ToArray())
		{
			StoreKitManager.RaisePurchaseSuccessful(id);
		}
		StoreKitManager.RaiseRestoreFinished();
	}

	internal static void Clear()
	{
		s_paying = false;
		s_bought.Clear();
		PurchaseRequests.Clear();
		StoreKitManager.Clear();
	}
}
