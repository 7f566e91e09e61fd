// Stand-in for Firebase Remote Config and Firebase Realtime Database (Firebase.RemoteConfig, Firebase.Database).
// Both answer from the local JSON file named by the FIREBASE_DATA environment variable, for example
// { "remote_config": { "KEY": "value" }, "databases": { "https://db-url/": { "ROOT": { ... } } } }.
// Without the file there are no remote values and every snapshot is empty.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Firebase
{
	static class LocalData
	{
		internal static JsonElement? Get(params string[] path)
		{
			string file = Environment.GetEnvironmentVariable("FIREBASE_DATA");
			if (string.IsNullOrEmpty(file) || !File.Exists(file))
				return null;
			JsonElement e;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
				e = doc.RootElement.Clone();
			foreach (string key in path)
				if (key.Length > 0 && (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty(key, out e)))
					return null;
			return e;
		}
	}
}

namespace Firebase.RemoteConfig
{
	public struct ConfigValue
	{
		internal JsonElement? e;

		public string StringValue => e == null ? "" : e.Value.ValueKind == JsonValueKind.String ? e.Value.GetString() : e.Value.GetRawText();
	}

	public static class FirebaseRemoteConfig
	{
		/// <summary>
		/// Fetches nothing and ignores the cache expiration, since values come straight from the
		/// file on each read.
		/// </summary>
		public static Task FetchAsync(TimeSpan cacheExpiration) => Task.CompletedTask;

		public static bool ActivateFetched() => LocalData.Get("remote_config") != null;

		public static ConfigValue GetValue(string key) => new ConfigValue { e = LocalData.Get("remote_config", key) };
	}
}

namespace Firebase.Database
{
	public class DataSnapshot
	{
		readonly JsonElement? e;

		internal DataSnapshot(JsonElement? e) { this.e = e?.ValueKind == JsonValueKind.Null ? null : e; }

		public long ChildrenCount => e?.ValueKind == JsonValueKind.Object ? e.Value.EnumerateObject().LongCount() : e?.ValueKind == JsonValueKind.Array ? e.Value.GetArrayLength() : 0;

		public bool HasChild(string path) => Child(path).e != null;

		public DataSnapshot Child(string path)
		{
			JsonElement? c = e;
			// An empty segment, as from a leading or trailing slash, finds nothing here and gives
			// an empty snapshot, while the real Database drops such slashes.
			foreach (string key in path.Split('/'))
			{
				if (c?.ValueKind == JsonValueKind.Object && c.Value.TryGetProperty(key, out JsonElement v))
					c = v;
				else
					return new DataSnapshot(null);
			}
			return new DataSnapshot(c);
		}

		public string GetRawJsonValue() => e?.GetRawText();
	}

	public class DatabaseReference
	{
		readonly string url, path;

		internal DatabaseReference(string url, string path)
		{
			this.url = url;
			this.path = path;
		}

		public Task<DataSnapshot> GetValueAsync() => Task.FromResult(new DataSnapshot(Firebase.LocalData.Get("databases", url)).Child(path));
	}

	public class FirebaseDatabase
	{
		readonly string url;

		FirebaseDatabase(string url) { this.url = url; }

		public static FirebaseDatabase GetInstance(string url) => new FirebaseDatabase(url);

		public DatabaseReference GetReference(string path) => new DatabaseReference(url, path);
	}
}
