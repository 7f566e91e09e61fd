/*
 * Builds a key-to-language-to-text table from the "strings" CSV resource and serves lookups in the
 * current language. The table is loaded on first lookup, and a missing resource gives an empty
 * table.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager
{
	const string KEY = "Keys";
	static TextAsset strings;
	public static Dictionary<string, Dictionary<string, string>> languages;
	public static bool is_ready = false;

	public static void Init()
	{
		strings = Resources.Load ("strings") as TextAsset;

		List<Dictionary<string, object>> data;
		data = strings == null ? new List<Dictionary<string, object>>() : CSVReader.Read (strings );

		languages = new Dictionary<string, Dictionary<string, string>>();
		for (int i = 0; i < data.Count; i++) {
			//Ignore category
			string key = data [i] [LocalizationManager.KEY].ToString ().Trim();
			// Besides empty keys, a key wrapped in brackets, such as "[Menu]", causes its whole
			// row to be skipped.
			if (key.Length == 0 || (key [0] == '[' && key [key.Length - 1] == ']')) {
				continue;
			}
			Dictionary<string, string> words = new Dictionary<string, string> ();
			foreach  (KeyValuePair<string, object> column in data[i]) {
				if (!column.Key.Equals (KEY)) {
					// Every other column header is taken as a language name and trimmed along with
					// its text.
					words.Add (column.Key.Trim(), column.Value.ToString().Trim());
				}
			}
			// Dictionary.Add throws if the same key appears twice in the CSV.
			languages.Add (key, words);
		}
		is_ready = true;
	}

	/// <summary>
	/// Falls back to the English column when the current language has no entry; an unknown key
	/// yields "####".
	/// </summary>
	public static string GetString(string key)
	{
		if(!is_ready)
		{
			Init();
		}

		if (languages.ContainsKey (key)) {
			if (languages[key].ContainsKey (Languages.GetLanguageName ())) {
				return languages [key] [Languages.GetLanguageName ()];
			} else {
				Debug.Log("WARNING: Does not exist '" + Languages.GetLanguageName () + "' string for key '" + key + "'.");
				return languages [key] ["English"];
			}
		} else {
			Debug.Log("WARNING: Does not exist key '" + key + "'.");
			return "####";
		}
	}
}
