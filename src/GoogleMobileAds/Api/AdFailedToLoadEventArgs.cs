using System;

namespace GoogleMobileAds.Api
{

	/// <summary>
	/// Defines information regardings a failed attempt to load an ad.
	/// </summary>
	public class AdFailedToLoadEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the message, may be null.
		/// </summary>
		public string Message { get; set; }
	}
}
