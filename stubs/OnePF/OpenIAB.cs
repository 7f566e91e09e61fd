// Stand-in for OpenIAB (namespace OnePF): the store starts at once and finds nothing bought, and every purchase
// comes back unpaid. Nothing here can make a purchase succeed: only the tests may raise that event.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_EVERYTHING }

	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

	public class Options
	{
		public int checkInventoryTimeoutMs;
		public int discoveryTimeoutMs;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
		public SearchStrategy storeSearchStrategy;
	}

	public class Purchase
	{
		public string Sku { get; private set; }
		public int PurchaseState { get; }

		internal Purchase(string sku)
		{
			Sku = sku;
		}

		public override string ToString() => "Purchase " + Sku + " state " + PurchaseState;
	}

	public class Inventory
	{
		internal readonly List<Purchase> purchases = new List<Purchase>();

		public List<Purchase> GetAllPurchases() => new List<Purchase>(purchases);

		public override string ToString() => "Inventory of " + purchases.Count + " purchases";
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public static class OpenIABEventManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void OnBillingSupported() => billingSupportedEvent?.Invoke();
		internal static void OnQueryInventorySucceeded(Inventory inventory) => queryInventorySucceededEvent?.Invoke(inventory);
		internal static void OnPurchaseFailed(int errorCode, string error) => purchaseFailedEvent?.Invoke(errorCode, error);
		internal static void OnConsumePurchaseSucceeded(Purchase purchase) => consumePurchaseSucceededEvent?.Invoke(purchase);
	}

	public static class OpenIAB
	{
		static readonly Dictionary<string, string> skus = new Dictionary<string, string>();

		/// <summary>
		/// storeName is ignored here, so each call replaces the SKU's last mapping whatever the
		/// store, while OpenIAB keeps one mapping per store.
		/// </summary>
		public static void mapSku(string sku, string storeName, string storeSku)
		{
			skus[sku] = storeSku;
		}

		/// <summary>
		/// Only storeKeys is read here, and billing is reported supported before init returns,
		/// whereas OpenIAB first searches for a store.
		/// </summary>
		public static void init(Options options)
		{
			EngineHost.Print("[store] billing started (" + string.Join(", ", options.storeKeys.Keys) + ")");
			OpenIABEventManager.OnBillingSupported();
		}

		public static void queryInventory()
		{
			EngineHost.Print("[store] inventory: nothing bought");
			OpenIABEventManager.OnQueryInventorySucceeded(new Inventory());
		}

		/// <summary>
		/// Fails at once with code -1005 instead of opening the store's purchase screen.
		/// </summary>
		public static void purchaseProduct(string sku, string developerPayload)
		{
			Refuse(sku);
		}

		public static void purchaseSubscription(string sku, string developerPayload)
		{
			Refuse(sku);
		}

		static void Refuse(string sku)
		{
			EngineHost.Print("[store] purchase " + (skus.TryGetValue(sku, out string storeSku) ? storeSku : sku) + ": not paid");
			OpenIABEventManager.OnPurchaseFailed(-1005, "not paid");
		}

		public static void consumeProduct(Purchase purchase)
		{
			EngineHost.Print("[store] consumed " + purchase.Sku);
			OpenIABEventManager.OnConsumePurchaseSucceeded(purchase);
		}
	}
}
