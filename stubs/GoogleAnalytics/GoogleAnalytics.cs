// Stand-in for the Google Analytics plugin (GoogleAnalytics): a scene component whose screens and events are printed as [analytics] lines.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void LogScreen(string title)
	{
		EngineHost.Print("[analytics] google screen " + title);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		EngineHost.Print("[analytics] google event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
	}
}
