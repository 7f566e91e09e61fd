using System;

namespace FenveFen
{
	/// <summary>
	/// The project's settings: debug flags, the ad providers' initial parameters and order, and
	/// the store's public key.
	/// </summary>
	public class ProjectSettingsContainer
	{
		[Serializable]
		public struct ProviderSettings
		{
			public ProviderParams param;
			public string value;

			public ProviderSettings (ProviderParams _param, string _value)
			{
				param = _param;
				value = _value;
			}
		}

		public bool ads_manager_debug = false;
		public bool billing_manager_debug = false;
		public ProviderSettings[] android_provider_settings = {
			new ProviderSettings (ProviderParams.HOMEADS_NATIVE_ID, "ca-app-pub-3940256099942544/2247696110"),
			new ProviderSettings (ProviderParams.HOMEADS_REWARDED_ID, "ca-app-pub-3940256099942544/5224354917")
		};
		public AdNetwork[] providers_order = { AdNetwork.NeatPlug, AdNetwork.HomeAds };
		/// <summary>
		/// Placeholder: the Google Play licence key goes here.
		/// </summary>
		public string public_key = "GOOGLE_PLAY_PUBLIC_KEY_PLACEHOLDER";
	}
}
