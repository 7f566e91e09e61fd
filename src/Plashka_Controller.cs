/*
 * Shows or hides a single UI image that survives scene loads, which callers reach through a static
 * Instance, and scales that image to match a 320x50 banner. Awake publishes the instance, and
 * Start hides the image and keeps the object across scene loads. Get_Size_Banner converts the
 * banner's pixel size from native display pixels into camera pixels, then turns it into a local
 * scale. The native display size comes from a nested helper that reads the Android display metrics
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Plashka_Controller : MonoBehaviour
{

    [SerializeField]
    Image Plashka;

    /// <summary>
    /// Set in Awake; if several instances exist, the one whose Awake ran last is kept.
    /// </summary>
    public static Plashka_Controller Instance { get; private set; }

    public void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Plashka.GetComponent<Image>().enabled = false;
        // Keeps this object, and so the image, alive across scene loads, so Show_Plashka can still
        // reach it through Instance.
        DontDestroyOnLoad(gameObject);
    }

    public void Show_Plashka(bool stat)
    {
        if (stat == true)
        {
            Plashka.GetComponent<Image>().enabled = true;
        }
        else
        {
            Plashka.GetComponent<Image>().enabled = false;
        }
    }

    void Update()
    {
        
    }

    public void Get_Size_Banner()
    {
        float scalePerWidthPixel = 0.003125f;
        float scalePerHeightPixel = 0.02f;

        Vector2 BANNER_TYPE_320x50 = AdmobAd.Instance().GetAdSizeInPixels(AdmobAd.BannerAdType.Universal_Banner_320x50);

        float curent_width = UnityEngine.Camera.main.pixelWidth;
        float curent_height = UnityEngine.Camera.main.pixelHeight;

        float native_width = DisplayMetricsAndroid.WidthPixels;
        float native_height = DisplayMetricsAndroid.HeightPixels;

        Debug.Log("Size Wight  = " + curent_width);
        Debug.Log("Size Height  = " + curent_height);

        Debug.Log("Size WightN  = " + native_width);
        Debug.Log("Size HeightN  = " + native_height);

        Debug.Log("Size plashka   111  = " + Plashka.transform.localScale);
        Debug.Log("Size plashka   222  = " + Plashka.GetComponent<RectTransform>().localScale);
        Debug.Log("Size banner  = " + BANNER_TYPE_320x50); // 320x50           
        // In portrait, banner width is measured against screen width; otherwise the axes are
        // swapped, so banner width is measured against screen height. Example: a 320x50 banner on
        // a 1080x1920 portrait display whose camera is also 1080x1920 gives X=320 and Y=50, so the
        // scale is (320*0.003125+0.1, 50*0.02+0.1) = (1.1, 1.1).
        if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown)
        {
            float X = ((BANNER_TYPE_320x50.x / native_width) * curent_width);
            float Y = ((BANNER_TYPE_320x50.y / native_height) * curent_height);
            Plashka.GetComponent<RectTransform>().localScale = new Vector2((X * scalePerWidthPixel) + 0.1f, (Y * scalePerHeightPixel) + 0.1f);
        }
        else
        {
            float X = ((BANNER_TYPE_320x50.x / native_height) * curent_height);
            float Y = ((BANNER_TYPE_320x50.y / native_width) * curent_width);
            Plashka.GetComponent<RectTransform>().localScale = new Vector2((X * scalePerWidthPixel) + 0.1f, (Y * scalePerHeightPixel) + 0.1f);
        }
    }

    public class DisplayMetricsAndroid
    {
        public static int HeightPixels { get; protected set; }
        public static int WidthPixels { get; protected set; }

        /// <summary>
        /// Runs once, before the first read of either property; off Android both sizes stay 0. The
        /// using blocks dispose each Java proxy after getMetrics fills the DisplayMetrics object.
        /// </summary>
        static DisplayMetricsAndroid()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (var displayMetricsClass = new AndroidJavaClass("android.util.DisplayMetrics"))
                using (var displayMetrics = new AndroidJavaObject("android.util.DisplayMetrics"))
                using (var activity = unityClass.GetStatic<AndroidJavaObject>("currentActivity"))
                using (var windowManager = activity.Call<AndroidJavaObject>("getWindowManager"))
                using (var defaultDisplay = windowManager.Call<AndroidJavaObject>("getDefaultDisplay"))
                {
                    defaultDisplay.Call("getMetrics", displayMetrics);
                    HeightPixels = displayMetrics.Get<int>("heightPixels");
                    WidthPixels = displayMetrics.Get<int>("widthPixels");
                }
            }
        }
    }
}
