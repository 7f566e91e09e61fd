// Stand-in for Firebase Analytics (Firebase.Analytics): each logged event is printed as one [analytics] line.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
	public class Parameter
	{
		internal readonly string name, value;

		public Parameter(string parameterName, string parameterValue)
		{
			name = parameterName;
			value = parameterValue;
		}
	}

	public static class FirebaseAnalytics
	{
		public const string EventSelectContent = "select_content";
		public const string ParameterContentType = "content_type";
		public const string ParameterItemCategory = "item_category";

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			// Nothing is sent to Firebase here, unlike the real LogEvent.
			EngineHost.Print("[analytics] firebase " + name + string.Concat(parameters.Select(p => " " + p.name + "=" + p.value)));
		}
	}
}
