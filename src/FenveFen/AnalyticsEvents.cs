namespace FenveFen
{
	/// <summary>
	/// Event kinds AnalyticsManager turns into Google Analytics and Firebase events.
	/// </summary>
	public enum AnalyticsEvents
	{
		LogScreen,
		Custom,
		StartApplication,
		CloseApplication,
		BannerClicked,
		InterstitialClicked,
		OpenPub,
		OpenPromo,
		NeatPlugError,
		HomeAdsError
	}
}
