/*
 * Persistent singleton that asks the Google ad manager to show a rewarded video.
 */
using UnityEngine;

public class ManagerRewardedVideo : MonoBehaviour
{
    public static ManagerRewardedVideo instance;
    void Awake()
    {
        // Each new Awake replaces the static instance.
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayVideo()
    {
        // Passes true to ShowRewardedVideoAd.
        ManagerGoogle.Instance.ShowRewardedVideoAd(true);
    }

    public void VideoPlayComplete()
    {
        
    }
}
