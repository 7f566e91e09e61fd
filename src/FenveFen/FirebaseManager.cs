using System;
using Firebase.Database;
using Firebase.RemoteConfig;


namespace FenveFen
{
	/// <summary>
	/// Remote Config values and Realtime Database snapshots for the ads settings.
	/// </summary>
	public static class FirebaseManager
	{
		public static async void FetchData ()
		{
			await FirebaseRemoteConfig.FetchAsync (TimeSpan.Zero);
			FirebaseRemoteConfig.ActivateFetched ();
		}

		/// <summary>
		/// An empty string when Remote Config has no such value.
		/// </summary>
		public static string GetRemoteParam (string key)
		{
			return FirebaseRemoteConfig.GetValue (key).StringValue;
		}

		public static async void GetSnapshotFromDB (string url, string root, Action<DataSnapshot> callback)
		{
			DataSnapshot snapshot = await FirebaseDatabase.GetInstance (url).GetReference (root).GetValueAsync ();
			callback (snapshot);
		}
	}
}
