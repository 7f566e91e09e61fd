/*
 * Keeps per-format lists of home ad IDs keyed by app bundle. Init first restores them from JSON
 * cached in PlayerPrefs, then asks FirebaseManager for a Realtime Database snapshot under the
 * HOME_ADS root. ProcessNewIds hands each provider param its matching child. Whenever SetIds
 * reports a change, the raw JSON is saved and OnHomeAdsIDsUpdated fires. GetIDs serves only IDs
 * whose bundle passes PromoPlugin.ServiceUtils.IsAppAllowed, and GetAdInterval prefers a parsable
 * remote value over a built-in table.
 */
namespace FenveFen {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	using SimpleJSON;

	using Firebase.Database;

	public static class HomeAdsSettings {
		/// <summary>
		/// Raised after a snapshot changes a param's stored IDs, with that param and its filtered
		/// IDs from GetIDs. It is null-checked before use, so having no subscriber is allowed.
		/// </summary>
		public static Action<ProviderParams, string[]> OnHomeAdsIDsUpdated;

		private const string home_ads_db_param = "HOME_ADS_DB";
		private const string home_ids_root_param = "HOME_ADS";

		/// <summary>
		/// Fallbacks used by GetAdInterval when the remote value does not parse. Banner and
		/// rewarded fall back to 0, the other two to default_ad_interval (7).
		/// </summary>
		private static Dictionary<IntervalParams, int> ad_interval = new Dictionary<IntervalParams, int>{
			{ IntervalParams.HOME_INTERSTITIAL_INTERVAL, default_ad_interval },
			{ IntervalParams.HOME_BANNER_INTERVAL, 0 },
			{ IntervalParams.HOME_NATIVE_INTERVAL, default_ad_interval },
			{ IntervalParams.HOME_REWARDED_INTERVAL, 0 },
		};

		/// <summary>
		/// Order in which loading and snapshot processing visit the params; each entry needs a
		/// dictionary in GetParamDic, or it is skipped with an error log.
		/// </summary>
		public static ProviderParams[] home_ads_params = {
			ProviderParams.HOMEADS_BANNER_ID,
			ProviderParams.HOMEADS_NATIVE_ID,
			ProviderParams.HOMEADS_INTERSTITIAL_ID,
			ProviderParams.HOMEADS_REWARDED_ID,
		};

		private static string default_home_ads_db = "https://home-ads-db.example/";
		private const int default_ad_interval = 7;
		private static Dictionary<string, string> home_ads_banners = new Dictionary<string, string>();
		private static Dictionary<string, string> home_ads_interstitials = new Dictionary<string, string>();
		private static Dictionary<string, string> home_ads_natives = new Dictionary<string, string>();
		private static Dictionary<string, string> home_ads_rewarded = new Dictionary<string, string>();

		#region Init
		/// <summary>
		/// Cached IDs are restored first so GetIDs has values before the database callback arrives.
		/// </summary>
		public static void Init() {
			LoadSavedParams();
			FetchNewIds();
		}

		private static string[] FilterIds(Dictionary<string, string> ids) {
			List<string> allowedIds = new List<string>();
			foreach(KeyValuePair<string, string> pair in ids) {
				// Both bundle and ID must be non-empty and the bundle must be allowed; only the ID
				// is kept, so the bundle is dropped from the result.
				if (!String.IsNullOrEmpty(pair.Key) && !String.IsNullOrEmpty(pair.Value) && PromoPlugin.ServiceUtils.IsAppAllowed(pair.Key)) {
					allowedIds.Add(pair.Value);
				}
			}
			return allowedIds.ToArray();
		}

		public static void LoadSavedParams() {
			LoadAdsParams();
		}

		private static void LogMessage(string message, bool error = false) {
			AdsManager.LogMessage("HomeAdsSettings: " + message, error);
		}
		#endregion

		/// <summary>
		/// Example: remote "12" gives 12; remote "" or "abc" for HOME_BANNER_INTERVAL gives 0 from
		/// ad_interval. default_ad_interval is reached only for a param missing from that table.
		/// </summary>
		public static int GetAdInterval(IntervalParams param) {
			string remoteValue = FirebaseManager.GetRemoteParam(param.ToString());
			int result;

			if (!int.TryParse(remoteValue, out result)) {
				if (!ad_interval.TryGetValue(param, out result)) {
					result = default_ad_interval;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns null for a param without a dictionary, otherwise a possibly empty filtered
		/// array.
		/// </summary>
		public static string[] GetIDs(ProviderParams param) {
			string[] result = null;
			Dictionary<string, string> dic = GetParamDic(param);
			if(dic != null) {
				result = FilterIds(dic);
			}
			return result;
		}

		// Load saved data
		private static string GetLocalParam(string key) {
			return PlayerPrefs.GetString(key, string.Empty);
		}

		private static Dictionary<string, string> GetIdsFromString(string json) {
			Dictionary<string, string> result = new Dictionary<string, string>();

			// Each child is read for "bundle" and "value" fields; entries missing either are
			// skipped, and a repeated bundle makes Dictionary.Add throw.
			JSONNode parsedJSON = JSON.Parse(json);
			string debugMessage = "GetIdsFromString:\n";
			foreach(JSONNode line in parsedJSON.Childs) {
				string bundle = line["bundle"];
				string value = line["value"];
				if (!String.IsNullOrEmpty(bundle) && !String.IsNullOrEmpty(value)) {
					debugMessage += value + " \t" + bundle + " \n";
					result.Add(bundle, value);
				}
			}
			LogMessage(debugMessage);

			return result;
		}

		/// <summary>
		/// Callers modify the returned static instance in place, which is how parsed IDs reach the
		/// fields despite the ref parameters never being reassigned.
		/// </summary>
		private static Dictionary<string, string> GetParamDic(ProviderParams param) {
			Dictionary<string, string> dic = null;
			switch (param) {
				case ProviderParams.HOMEADS_BANNER_ID:
					dic = home_ads_banners; break;
				case ProviderParams.HOMEADS_INTERSTITIAL_ID:
					dic = home_ads_interstitials; break;
				case ProviderParams.HOMEADS_NATIVE_ID:
					dic = home_ads_natives; break;
				case ProviderParams.HOMEADS_REWARDED_ID:
					dic = home_ads_rewarded; break;
				default:
					LogMessage("GetParamDic exception: No dictionary for " + param, true);
					break;
			}

			return dic;
		}

		private static bool SetIds(ProviderParams param, string json, ref Dictionary<string, string> dic) {
			// An empty string, which GetLocalParam returns when nothing is saved, leaves the
			// dictionary untouched and reports no change.
			if (json.Length > 0) {
				Dictionary<string, string> idsRaw = GetIdsFromString(json);
				LogMessage("Got IDs for " + param + " " + Utils.ConvertToString(idsRaw));

				// An empty parse never clears existing IDs; otherwise contents are replaced in the
				// same instance rather than by assigning a new dictionary.
				if(idsRaw.Count > 0 && !AreDictionariesEqueal(idsRaw, dic)) {
					dic.Clear();
					foreach(KeyValuePair<string, string> pair in idsRaw) {
						dic.Add(pair.Key, pair.Value);
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Compares counts, then advances both enumerators in step, checking key and value of the
		/// current pairs in enumeration order.
		/// </summary>
		private static bool AreDictionariesEqueal(Dictionary<string, string> dic1, Dictionary<string, string> dic2) {
			bool result = true;

			if(dic1.Count == dic2.Count) {
				if(dic1.Count > 0) {
					IEnumerator<KeyValuePair<string, string>> e1 = dic1.GetEnumerator();
					IEnumerator<KeyValuePair<string, string>> e2 = dic2.GetEnumerator();
					while(e1.Current.Key == e2.Current.Key && e1.Current.Value == e2.Current.Value && e1.MoveNext() && e2.MoveNext()) {}
					if(e1.Current.Key != e2.Current.Key || e1.Current.Value != e2.Current.Value) {
						result = false;
					}
				}
			} else {
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Uses the param name, e.g. HOMEADS_BANNER_ID, both as the snapshot child and as the
		/// PlayerPrefs key, so LoadIds reads the saved JSON back on the next start.
		/// </summary>
		private static void SetIds(ProviderParams param, DataSnapshot snapshot) {
			string rootKey = param.ToString();

			if (snapshot.HasChild(rootKey)) {
				DataSnapshot idsSnapshot = snapshot.Child(rootKey);
				if (idsSnapshot.ChildrenCount > 0) {
					LogMessage("Received " + idsSnapshot.ChildrenCount + " IDs");
					string json = idsSnapshot.GetRawJsonValue();
					Dictionary<string, string> dic = GetParamDic(param);
					if(SetIds(param, json, ref dic)) {
						SetLocalParam(rootKey, json);
						if(OnHomeAdsIDsUpdated != null) {
							OnHomeAdsIDsUpdated(param, GetIDs(param));
						}
					}
				}
			}
		}

		// Set local data
		private static void SetLocalParam(string key, string value) {
			LogMessage("Setting local param " + key + " = " + value);
			PlayerPrefs.SetString(key, value);
			PlayerPrefs.Save();
		}

		// Set ads params
		private static void LoadAdsParams() {
			for(int i = 0; i < home_ads_params.Length; i++) {
				Dictionary<string, string> dic = GetParamDic(home_ads_params[i]);
				if(dic != null) {
					LoadIds(home_ads_params[i], ref dic);
				}
			}
		}

		private static void LoadIds(ProviderParams param, ref Dictionary<string, string> dic) {
			// Reads the JSON saved by the snapshot path under the same param name.
			string idsJSON = GetLocalParam(param.ToString());
			SetIds(param, idsJSON, ref dic);
		}

		private static void FetchNewIds() {
			// The database URL comes from the HOME_ADS_DB remote param, with the built-in default
			// used when it is empty.
			string firebaseDB = FirebaseManager.GetRemoteParam(home_ads_db_param);
			if(String.IsNullOrEmpty(firebaseDB)) {
				firebaseDB = default_home_ads_db;
			}

			FirebaseManager.GetSnapshotFromDB(firebaseDB, home_ids_root_param, ProcessNewIds);
		}

		private static void ProcessNewIds(DataSnapshot snapshot) {
			LogMessage("Received data snapshot: < " + (snapshot != null ? snapshot.GetRawJsonValue() : "null") + " >");

			// A null or childless snapshot is only logged, keeping the IDs already loaded.
			if (snapshot != null) {
				if(snapshot.ChildrenCount > 0) {
					for(int i = 0; i < home_ads_params.Length; i++) {
						SetIds(home_ads_params[i], snapshot);
					}
				}
			}
		}

		#region Changeable Parameters
		/// <summary>
		/// Names double as remote config keys through ToString in GetAdInterval.
		/// </summary>
		public enum IntervalParams {
			HOME_INTERSTITIAL_INTERVAL,
			HOME_BANNER_INTERVAL,
			HOME_NATIVE_INTERVAL,
			HOME_REWARDED_INTERVAL,
		}
		#endregion
	}
}
