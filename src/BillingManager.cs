/*
 * Wraps the OnePF in-app billing plugin as a scene singleton that maps the Products enum to store
 * SKUs, starts billing with the Google key from project settings, and begins purchases. Plugin
 * callbacks are attached only while the component is enabled. Once billing is reported supported,
 * the instance marks itself initialized and queries inventory, and each owned purchase found there
 * is replayed through the same handler as a live purchase. Success unlocks content (disabling ads
 * or storing a PlayerPrefs flag) and then raises OnPurchaseSucceded.
 */
using OnePF;
using FenveFen;
using System.Collections.Generic;
using UnityEngine;

public class BillingManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static BillingManager Instance = null;

    /// <summary>
    /// Raised with the resolved product and whether it is listed as consumable, both for new
    /// purchases and for purchases restored from inventory.
    /// </summary>
    public static System.Action<Products, bool> OnPurchaseSucceded;
    public static System.Action<Products, bool> OnPurchaseCancelled;

    /// <summary>
    /// Here you have to define product IDs
    /// </summary>
    public enum Products { Empty, SKU_ADMOB, SKU_CYBER_LENS }

    /// <summary>
    /// Serves as the single enum-to-SKU map used by GetProduct, MapSKU and GetProductIdentifiers.
    /// Empty has no entry, so passing it to Purchase throws KeyNotFoundException.
    /// </summary>
    static Dictionary<Products, string> Products_SKU = new Dictionary<Products, string>
    {
        { Products.SKU_ADMOB, "admob" },
        { Products.SKU_CYBER_LENS, "cyberlens" },
    };

    /// <summary>
    /// Products listed here are consumed right after a successful purchase. While the list is
    /// empty, the consumable flag passed to listeners is false and no consume call is made.
    /// </summary>
    List<Products> consumable_products = new List<Products>
    {
      //Add here consumable products
    };

    /// <summary>
    /// Static, so a key loaded by one Init call is kept for later calls. Init stops only if neither
    /// settings nor this field supply a key.
    /// </summary>
    private static string PUBLIC_KEY = string.Empty;
    private bool _isInitialized = false;

    public bool IsInitialized
    {
        get { return _isInitialized; }
    }

    private OnePF.Inventory _inventory = null;

    /// <summary>
    /// Does a linear reverse lookup that returns the first enum whose SKU string matches. An
    /// unknown SKU returns Empty, which matches no case in the handlers.
    /// </summary>
    private Products GetProduct(string sku_alias)
    {
        Products product = Products.Empty;

        foreach (KeyValuePair<Products, string> pair in Products_SKU)
        {
            if (pair.Value.Equals(sku_alias))
            {
                product = pair.Key;
                break;
            }
        }

        return product;

    }

    /// <summary>
    /// Copies the SKU strings, in dictionary enumeration order, into an array sized to the map; two
    /// entries give a length-2 array.
    /// </summary>
    private string[] GetProductIdentifiers()
    {
        string[] productIdentifiers = new string[Products_SKU.Count];

        int i = 0;
        foreach (KeyValuePair<Products, string> pair in Products_SKU)
        {
            productIdentifiers[i++] = pair.Value;
        }

        return productIdentifiers;
    }

    bool debug_mode = true;

    /// <summary>
    /// force bypasses the settings-driven flag and is used for billing-support results.
    /// </summary>
    private void DebugLog(string s, bool force = false)
    {
        if (debug_mode || force) Debug.Log("BillingManager: " + s);
    }

    private void Awake()
    {
        // Uses Unity object truthiness, so a destroyed previous instance also counts as missing
        // and is replaced.
        if (!Instance) Instance = this;
    }

    private void OnEnable()
    {
        // Handlers are attached here and detached in OnDisable with the same delegates, so a
        // disabled manager receives no plugin callbacks.
        OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    private void OnDisable()
    {
        OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    /// <summary>
    /// Call this method once to initialize IAP
    /// </summary>
    public void Init()
    {
        // Settings are read on every call, so a repeated Init picks up current values.
        debug_mode = ProjectSettingsManager.settings.billing_manager_debug;
        string public_key = ProjectSettingsManager.settings.public_key;

        // A key from settings replaces the stored one; otherwise the key from an earlier call is
        // reused.
        if (!string.IsNullOrEmpty(public_key))
        {
            PUBLIC_KEY = public_key;
        }

        if (string.IsNullOrEmpty(PUBLIC_KEY))
        {
            Debug.LogError("BillingManager: Set proper PUBLIC_KEY for your project");
            return;
        }

        // Registers each SKU under its own name for the Google store before the plugin is started.
        MapSKU();

        var options = new Options();
        options.checkInventoryTimeoutMs = 20000;
        options.discoveryTimeoutMs = 10000;
        // Inventory is not checked during init; billingSupportedEvent queries it explicitly
        // instead.
        options.checkInventory = false;
        options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
        options.storeKeys = new Dictionary<string, string>
        {
            {OpenIAB_Android.STORE_GOOGLE, PUBLIC_KEY},
        };
        options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;

        // The result arrives asynchronously through billingSupportedEvent or
        // billingNotSupportedEvent.
        OpenIAB.init(options);
    }


    /// <summary>
    /// Initiates transaction for purchasing one time product
    /// </summary>
    public void Purchase(Products product)
    {
        // Before billing is supported the purchase is not queued: Init is started instead, and the
        // caller must request the purchase again later.
        if (_isInitialized)
        {
            string sku = Products_SKU[product];
            Debug.Log("Purchase " + sku);
            OpenIAB.purchaseProduct(sku, string.Empty);
        }
        else Init();
    }


    /// <summary>
    /// Initiates transaction for purchasing subscription
    /// </summary>
    public void PurchaseSubscription(Products product)
    {
        if (_isInitialized)
        {

            string sku = Products_SKU[product];
            Debug.Log("PurchaseSubscription " + sku);
            OpenIAB.purchaseSubscription(sku, string.Empty);
        }
        else Init();
    }

    void PurchaseSucceded(string sku)
    {
        DebugLog("purchaseCanceledEvent: '" + sku + "'");
        Products purchased_product = GetProduct(sku);

        // Also runs for every purchase replayed from inventory on each query, so each unlock here
        // must tolerate repeats.
        switch (purchased_product)
        {
            case Products.SKU_ADMOB:
                ManagerGoogle.Instance.DisableAdmob();
                break;

            case Products.SKU_CYBER_LENS:
                PlayerPrefs.SetInt("CyberLens", 1);
                break;
        }

        if (OnPurchaseSucceded != null)
        {
            OnPurchaseSucceded(purchased_product, consumable_products.Contains(purchased_product));
        }
    }

    void purchaseCancelled(string sku)
    {
        DebugLog("purchaseCanceledEvent: '" + sku + "'");
        Products purchased_product = GetProduct(sku);

        // For an ADMOB purchase that did not complete, ads are turned back on.
        switch (purchased_product)
        {
            case Products.SKU_ADMOB:
                ManagerGoogle.Instance.EnableAdmob();
                break;
        }

        if (OnPurchaseCancelled != null)
        {
            OnPurchaseCancelled(purchased_product, consumable_products.Contains(purchased_product));
        }
    }

    //Mapping SKU for GooglePlay. Call this method once when you initializing IAP
    void MapSKU()
    {
        foreach (KeyValuePair<Products, string> pair in Products_SKU)
        {
            OpenIAB.mapSku(pair.Value, OpenIAB_Android.STORE_GOOGLE, pair.Value);
        }
    }

    void billingSupportedEvent()
    {
        // Set before the query so purchases are allowed as soon as support is confirmed; the query
        // result flows into ProcessInventory.
        _isInitialized = true;
        OpenIAB.queryInventory();
        DebugLog("billingSupportedEvent", true);
    }

    void billingNotSupportedEvent(string error)
    {
        DebugLog("billingNotSupportedEvent: " + error, true);
    }

    //Here we processing purchased items that if have been bought but not consumed
    //Usually it happens if IAP Service was not able to consume purchase because of connection error, etc
    //You have to check purchases listed in inventory and consume it
    //You have to process all consumable items even if you app doesn't have such items. It's Google's requirement regarding v.3
    //Here you should provide content for items that user have been bought but doesn't received
    void queryInventorySucceededEvent(Inventory inventory)
    {
        DebugLog("queryInventorySucceededEvent: " + inventory, false);
        ProcessInventory(inventory);
    }

    void ProcessInventory(Inventory inventory)
    {
        if (inventory != null)
        {
            // Keeps the latest snapshot; a null result leaves the previous one in place.
            _inventory = inventory;
            List<OnePF.Purchase> purchase_list = inventory.GetAllPurchases();

            for (int i = 0; i < purchase_list.Count; i++)
            {
                OnePF.Purchase current_purchase = purchase_list[i];

                // State 0 goes through the full success path, including consuming; any other state
                // is handled as cancelled.
                if (current_purchase.PurchaseState == 0) purchaseSucceededEvent(current_purchase);
                else purchaseCancelled(current_purchase.Sku);
            }
        }
    }

    void queryInventoryFailedEvent(string error)
    {
        DebugLog("queryInventoryFailedEvent: " + error);
    }

    void purchaseSucceededEvent(OnePF.Purchase purchase)
    {
        DebugLog("purchaseSucceededEvent: " + purchase, false);
        PurchaseSucceded(purchase.Sku);

        // Consumption happens only after content is granted, and its outcome is just logged by the
        // consume handlers.
        if (consumable_products.Contains(GetProduct(purchase.Sku))) OpenIAB.consumeProduct(purchase);
    }

    void purchaseFailedEvent(int errorCode, string errorMessage)
    {
        DebugLog("purchaseFailedEvent: " + errorMessage);
    }

    void consumePurchaseSucceededEvent(OnePF.Purchase purchase)
    {
        DebugLog("consumePurchaseSucceededEvent: " + purchase);
    }

    void consumePurchaseFailedEvent(string error)
    {
        DebugLog("consumePurchaseFailedEvent: " + error);
    }
}
