/*
 * Wraps a Java in-app purchase object behind ICustomInAppPurchase, forwarding both members to its
 * Java methods.
 */
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Android
{
    internal class CustomInAppPurchase : ICustomInAppPurchase
    {
        private AndroidJavaObject purchase;

        public CustomInAppPurchase(AndroidJavaObject purchase)
        {
            this.purchase = purchase;
        }

        public string ProductId => purchase.Call<string>("getProductId");

        public void RecordResolution(PurchaseResolutionType resolution)
        {
            // The enum crosses to Java as its underlying integer value.
            purchase.Call("recordResolution", (int)resolution);
        }
    }

}
