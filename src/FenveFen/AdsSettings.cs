/*
 * Holds the ad-network parameters and the order in which ad networks are tried, layering project
 * settings and remote config values over built-in defaults. Init loads the stored values before
 * asking FirebaseManager to fetch, then initializes HomeAdsSettings. Parameter overrides are
 * applied before the provider order is read, and a later source replaces a value only when it is
 * non-empty. Callers read results through GetSettings and GetProvidersList, and the ReadFromString
 * extensions leave their target unchanged when the text does not parse.
 */
namespace FenveFen
{
    using System.Collections.Generic;
    using UnityEngine;

    public static class AdsSettings
    {
        private const string providers_order_param = "PROVIDERS_ORDER";


        /// <summary>
        /// Default order with a single network, kept when neither remote config nor project
        /// settings yield any parsable entry.
        /// </summary>
        private static AdNetwork[] providers_order = new AdNetwork[1] { AdNetwork.NeatPlug };
        private static Dictionary<ProviderParams, string> InitialParams = new Dictionary<ProviderParams, string>()
        {
            { ProviderParams.NEATPLUG_BANNER_ID, "ca-app-pub-3940256099942544/6300978111" },
            { ProviderParams.NEATPLUG_INTERSTITIAL_ID, "ca-app-pub-3940256099942544/4411468910" },
            { ProviderParams.HOMEADS_BANNER_ID, "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_UNIT_ID" },
            { ProviderParams.HOMEADS_INTERSTITIAL_ID, "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_UNIT_ID" },
        };

        public static void Init()
        {
            LogMessage("AdsSettings initialize");
            LoadSavedParams();
            FirebaseManager.FetchData();
            HomeAdsSettings.Init();
        }

        public static void LoadSavedParams()
        {
            LoadInitialParams();
            LoadProvidersOrder();
        }

        static void LoadInitialParams()
        {
            ProjectSettingsContainer.ProviderSettings[] _initial_params = null;

            // Project settings are applied first, so a non-empty remote value for the same key
            // wins.
            _initial_params = ProjectSettingsManager.settings.android_provider_settings;

            if (_initial_params != null)
            {
                for (int i = 0; i < _initial_params.Length; i++)
                {
                    SetInitialParam(_initial_params[i].param, _initial_params[i].value);
                }
            }

            var providerParams_types = System.Enum.GetValues(typeof(ProviderParams));

            for (int i = 0; i < providerParams_types.Length; i++)
            {
                // Each enum member is looked up in remote config by its own name.
                var _param = (ProviderParams)System.Enum.Parse(typeof(ProviderParams), providerParams_types.GetValue(i).ToString());
                var remote_param = FirebaseManager.GetRemoteParam(_param.ToString());
                SetInitialParam(_param, remote_param);
            }
        }

        static void SetInitialParam(ProviderParams key, string val)
        {
            // Null or empty input is ignored, so a missing value never clears an existing one.
            if (!string.IsNullOrEmpty(val))
            {
                if (InitialParams.ContainsKey(key))
                    InitialParams[key] = val;
                else
                    InitialParams.Add(key, val);
            }
        }

        static void LoadProvidersOrder()
        {
            var _providers_order_string = FirebaseManager.GetRemoteParam(providers_order_param);

            List<AdNetwork> _order = new List<AdNetwork>();
            if (!string.IsNullOrEmpty(_providers_order_string))
            {
                // For example, "NeatPlug,Foo" yields only NeatPlug because "Foo" fails TryParse
                // and is skipped.
                var providers = _providers_order_string.Split(',');
                foreach (var p in providers)
                {
                    if (System.Enum.TryParse(p, out AdNetwork network))
                        _order.Add(network);
                }
            }
            else
                _order.AddRange(ProjectSettingsManager.settings.providers_order);

            // If every entry fails to parse, the previously stored order stays in place.
            if (_order != null && _order.Count > 0)
            {
                providers_order = _order.ToArray();
            }
        }



        static void LogMessage(string message, bool error = false)
        {
            AdsManager.LogMessage("AdsSettings: " + message, error);
        }

        /// <summary>
        /// Returns the stored array itself, so changes made by a caller affect later reads.
        /// </summary>
        public static AdNetwork[] GetProvidersList()
        {
            return providers_order;
        }

        static string GetLocalParam(string key)
        {
            return PlayerPrefs.GetString(key, string.Empty);
        }

        static Dictionary<ProviderParams, string> GetParamsContainer()
        {
            return InitialParams;
        }

        /// <summary>
        /// Requested keys with no stored value are left out, and a key repeated in _params makes
        /// Add throw.
        /// </summary>
        public static Dictionary<ProviderParams, string> GetSettings(ProviderParams[] _params)
        {
            Dictionary<ProviderParams, string> outputContainer = new Dictionary<ProviderParams, string>();

            for (int i = 0; i < _params.Length; i++)
            {
                string param = null;
                if (GetParamsContainer().TryGetValue(_params[i], out param))
                    outputContainer.Add(_params[i], param);
            }
            return outputContainer;
        }

        static void SetLocalParam(string key, string value)
        {
            LogMessage($"Setting param {key} = {value}");
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        public static void ReadFromString(ref this float target, string val)
        {
            // The value is parsed with the current culture, and null or empty text fails TryParse
            // and keeps the old value.
            if (float.TryParse(val, out var parsed))
                target = parsed;
        }

        public static void ReadFromString(ref this bool target, string val)
        {
            if (!string.IsNullOrEmpty(val) && bool.TryParse(val, out var parsed))
                target = parsed;
        }

        public static void ReadFromString(ref this int target, string val)
        {
            if (!string.IsNullOrEmpty(val) && int.TryParse(val, out var parsed))
                target = parsed;
        }

    }
}
