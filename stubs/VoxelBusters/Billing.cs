// Stand-in for VoxelBusters Native Plugins (billing), not its code.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public enum eBillingTransactionState { PURCHASED, FAILED }

	public class BillingProduct
	{
		public string ProductIdentifier;
		public string Name;
		public string LocalizedPrice;
	}

	public class BillingTransaction
	{
		public string ProductIdentifier;
		public eBillingTransactionState TransactionState;
		public string Error;
	}

	public class Billing : MonoBehaviour
	{
		// Every purchase answers unpaid; only a test may set this to have them paid.
		public static bool testPurchaseSucceeds = false;

		// The store's products: VoxelBusters/BillingProducts.csv (id,name,localized price).
		public void RequestForBillingProducts(Action<BillingProduct[], string> cb)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "VoxelBusters", "BillingProducts.csv");
			if (!File.Exists(path))
			{
				cb(null, "No billing products: " + path + " is missing.");
				return;
			}
			cb(File.ReadAllLines(path).Skip(1).Where(l => 0 < l.Trim().Length).Select(l => l.Split(',', 3))
				.Select(f => new BillingProduct { ProductIdentifier = f[0], Name = f[1], LocalizedPrice = f[2] }).ToArray(), null);
		}

		public void BuyProduct(BillingProduct product, Action<BillingTransaction> cb)
		{
			BillingTransaction t = new BillingTransaction { ProductIdentifier = product.ProductIdentifier };
			if (testPurchaseSucceeds) t.TransactionState = eBillingTransactionState.PURCHASED;
			else
			{
				t.TransactionState = eBillingTransactionState.FAILED;
				t.Error = "Payment was not made.";
			}
			Debug.Log(string.Format("Billing: {0} ({1}) {2}", product.Name, product.LocalizedPrice, t.Error ?? "purchased"));
			// The callback runs before BuyProduct returns, while a real store purchase answers
			// later, after the store's own payment flow.
			cb(t);
		}
	}
}
