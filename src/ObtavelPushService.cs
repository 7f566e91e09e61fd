using UnityEngine;

/// <summary>
/// Push news from the publisher. A received push leaves its news count in PlayerPrefs until the
/// Push scene shows them.
/// </summary>
public class ObtavelPushService
{
    public static readonly ObtavelPushService Instance = new ObtavelPushService();

    const string news_key = "ObtavelPushService:news";

    public bool AreNewsAvailable()
    {
        return PlayerPrefs.GetInt(news_key, 0) > 0;
    }
}
