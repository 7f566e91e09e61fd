/*
 * Persists across scene loads and saves a screenshot when KeyListener reports F12. Files are named
 * by hour, minute and second, so two shots within the same second overwrite each other.
 */
using UnityEngine;

public class ScreenShotTaker : MonoBehaviour 
{
	[Header ("Use F12 to save screenshot in Assets folder")]
	public int ScreenshotSize = 2;
	public const KeyCode CaptureButton = KeyCode.F12;

	void Awake () 
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
	}

	void OnEnable()
	{
		KeyListener.OnKeyPressed +=  TakeScreenShot;
	}

	void OnDisable()
	{
		KeyListener.OnKeyPressed -=  TakeScreenShot;
	}
	
	public void TakeScreenShot(KeyCode key)
	{
		if (key == CaptureButton) 
		{
			print ("Screenshot taken");
			// ScreenshotSize is the supersize factor, so 2 saves at twice the screen resolution.
			Application.CaptureScreenshot(
				"Sccreenshot_" + 
				System.DateTime.Now.Hour.ToString () + "-" + 
				System.DateTime.Now.Minute.ToString () + "-" + 
				System.DateTime.Now.Second.ToString () + ".png", ScreenshotSize);
		}
	}
}
