using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenveFen
{
	public static class Utils
	{
		/// <summary>
		/// Parses a name into the enum value; an unknown name throws, as Enum.Parse does.
		/// </summary>
		public static T ToEnum<T> (string value)
		{
			return (T)Enum.Parse (typeof(T), value);
		}

		public static bool IsMobilePlatform ()
		{
			return Application.platform == RuntimePlatform.Android;
		}

		public static string ConvertToString<T> (T[] array)
		{
			return "[" + string.Join (", ", array) + "]";
		}

		public static string ConvertToString<K, V> (Dictionary<K, V> dic)
		{
			List<string> pairs = new List<string> ();
			foreach (KeyValuePair<K, V> pair in dic) {
				pairs.Add (pair.Key + ": " + pair.Value);
			}
			return "{" + string.Join (", ", pairs) + "}";
		}
	}
}
