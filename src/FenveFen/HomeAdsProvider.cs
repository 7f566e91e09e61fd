/*
 * Picks ad unit IDs for the HomeAds network, on top of the GoogleAdsProvider base, keeping one ID
 * list per ad format (banner, interstitial, native, rewarded). Each format's ID getter first takes
 * the base class's ID. If a list has been set for that format, the getter replaces that ID with
 * the next entry, cycling round-robin with a per-format index. SetHomeAdsIDs installs a list and
 * resets that format's index, so the next request starts again at the first entry.
 */
using UnityEngine;
using FenveFen;

namespace FenveFen
{
    public class HomeAdsProvider : GoogleAdsProvider, IHomeAdsProvider
    {
        /// <summary>
        /// Returned as-is by GetNecessaryParams, so every caller gets this same array instance.
        /// </summary>
        private ProviderParams[] necessary_params = new ProviderParams[]
        {
            ProviderParams.HOMEADS_BANNER_ID,
            ProviderParams.HOMEADS_INTERSTITIAL_ID,
            ProviderParams.HOMEADS_NATIVE_ID,
            ProviderParams.HOMEADS_REWARDED_ID
      };

        const ProviderParams banner_param = ProviderParams.HOMEADS_BANNER_ID;
        const ProviderParams interstitial_param = ProviderParams.HOMEADS_INTERSTITIAL_ID;
        const ProviderParams native_param = ProviderParams.HOMEADS_NATIVE_ID;
        const ProviderParams rewarded_param = ProviderParams.HOMEADS_REWARDED_ID;

        AdNetwork net = AdNetwork.HomeAds;

        string[] banner_ids;
        string[] interstitial_ids;
        string[] native_ids;
        string[] rewarded_ids;

        /// <summary>
        /// A value of -1 means no entry has been served from the current list; the first GetNextID
        /// call moves it to 0.
        /// </summary>
        int banner_iterator = -1;
        int interstitial_iterator = -1;
        int native_iterator = -1;
        int rewarded_iterator = -1;

        public override AdNetwork GetNetworkType()
        {
            return net;
        }

        protected override ProviderParams GetBannerParam() { return banner_param; }
        protected override ProviderParams GetInterstitialParam() { return interstitial_param; }
        protected override ProviderParams GetNativeParam() { return native_param; }
        protected override ProviderParams GetRewardedParam() { return rewarded_param; }

        public override ProviderParams[] GetNecessaryParams()
        {
            return necessary_params;
        }

        protected override string GetBannerID()
        {
            string id = base.GetBannerID();
            // If banner_ids is null or empty, id keeps the base value and the iterator stays where
            // it was, so the log can show -1.
            GetNextID(banner_ids, ref banner_iterator, ref id);

            LogMessage($"GetNextBannerID [{banner_iterator}] = \"{id}\"");
            return id;
        }

        protected override string GetInterstitialID()
        {
            string id = base.GetInterstitialID();
            GetNextID(interstitial_ids, ref interstitial_iterator, ref id);

            LogMessage($"GetNextInterstitialID [{interstitial_iterator}] = \"{id}\"");
            return id;
        }

        protected override string GetNativeID()
        {
            string id = base.GetNativeID();
            GetNextID(native_ids, ref native_iterator, ref id);

            LogMessage($"GetNextNativeID [{native_iterator}] = \"{id}\"");
            return id;
        }

        protected override string GetRewardedID()
        {
            string id = base.GetRewardedID();
            GetNextID(rewarded_ids, ref rewarded_iterator, ref id);

            LogMessage($"GetNextRewardedID [{rewarded_iterator}] = \"{id}\"");
            return id;
        }

        /// <summary>
        /// Advances the iterator with wrap-around and overwrites id only when the list has entries.
        /// For example, with 3 IDs and the iterator at -1, successive calls yield indices 0, 1, 2,
        /// 0. On a null or empty list both ref arguments are left untouched.
        /// </summary>
        void GetNextID(string[] ids, ref int iterator, ref string id)
        {
            if (ids != null && ids.Length > 0)
            {
                iterator = (iterator + 1) % ids.Length;
                id = ids[iterator];
            }
        }

        /// <summary>
        /// Any param other than the four HomeAds IDs falls through the switch and is ignored
        /// without a message.
        /// </summary>
        public void SetHomeAdsIDs(ProviderParams param, string[] ids)
        {
            switch (param)
            {
                case ProviderParams.HOMEADS_BANNER_ID:
                    SetBannerIds(ids); break;

                case ProviderParams.HOMEADS_NATIVE_ID:
                    SetNativeIds(ids); break;

                case ProviderParams.HOMEADS_INTERSTITIAL_ID:
                    SetInterstitialIds(ids); break;

                case ProviderParams.HOMEADS_REWARDED_ID:
                    SetRewardedIds(ids); break;
            }
        }

        void SetBannerIds(string[] ids)
        {
            LogMessage($"Banners set to: {Utils.ConvertToString(ids)}");
            // Stores the caller's array reference rather than a copy; resetting the iterator makes
            // rotation restart at index 0 even if the new list is shorter than the old one.
            banner_ids = ids;
            banner_iterator = -1;
        }

        void SetInterstitialIds(string[] ids)
        {
            LogMessage($"Interstitials set to: {Utils.ConvertToString(ids)}");
            interstitial_ids = ids;
            interstitial_iterator = -1;
        }

        void SetNativeIds(string[] ids)
        {
            LogMessage($"Natives set to: {Utils.ConvertToString(ids)}");
            native_ids = ids;
            native_iterator = -1;
        }

        void SetRewardedIds(string[] ids)
        {
            LogMessage($"Rewardeds set to: {Utils.ConvertToString(ids)}");
            rewarded_ids = ids;
            rewarded_iterator = -1;
        }
    }
}
