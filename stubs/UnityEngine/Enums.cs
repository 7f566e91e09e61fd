// Stand-in for Unity's enumerations that the game names (UnityEngine.KeyCode, RuntimePlatform, ...).
namespace UnityEngine
{
	public enum KeyCode
	{
		Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F12 = 293
	}

	public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WSAPlayerX86 = 18, WSAPlayerX64, WSAPlayerARM }

	public enum NetworkReachability { ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork }

	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3 }

	public enum ForceMode2D { Force }

	/// <summary>
	/// Only six languages are named, so Application.systemLanguage here falls back to English for
	/// any other culture, where Unity reports that language.
	/// </summary>
	public enum SystemLanguage { English = 10, French = 14, Portuguese = 28, Russian = 30, Spanish = 34, Ukrainian = 37 }

	public enum FontStyle { Bold = 1 }
}
