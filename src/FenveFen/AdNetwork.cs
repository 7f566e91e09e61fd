namespace FenveFen
{
	/// <summary>
	/// The ad networks; their names are the ones a PROVIDERS_ORDER remote value lists.
	/// </summary>
	public enum AdNetwork
	{ NeatPlug, GoogleAds, HomeAds };

	/// <summary>
	/// The provider settings' keys, also the names of their remote values.
	/// </summary>
	public enum ProviderParams
	{
		NEATPLUG_BANNER_ID,
		NEATPLUG_INTERSTITIAL_ID,
		GOOGLEADS_BANNER_ID,
		GOOGLEADS_INTERSTITIAL_ID,
		GOOGLEADS_NATIVE_ID,
		GOOGLEADS_REWARDED_ID,
		HOMEADS_BANNER_ID,
		HOMEADS_INTERSTITIAL_ID,
		HOMEADS_NATIVE_ID,
		HOMEADS_REWARDED_ID,
	};
}
