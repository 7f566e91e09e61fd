/*
 * Runs each scene change behind a full-screen fade and places ads at the moment the screen is
 * covered. SwitchToScene records the target. With the Tween method the fade screen fades in, then
 * LoadScene calls ScreenObscured, which shows a rate-me dialog or an interstitial.
 * InterstitialClosed then sets the flag that lets WaitForTransitionComplete load the scene, and
 * the screen fades out before CompleteTransition clears in_transition. SceneLoaderSettings holds
 * the static per-scene rules for which ads may appear and where, and SimulateTransition reuses the
 * fade and interstitial path without loading anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FenveFen;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static FenveFen.AdsInterop;

namespace FenveFen
{
	/// <summary>
	/// Static ad and rate-me rules read by SceneLoader; the override dictionaries start empty, so a
	/// scene uses the default position and size unless an entry for it is added.
	/// </summary>
	public static class SceneLoaderSettings
	{
		/// <summary>
		/// When true, WaitForTransitionComplete holds the scene load until InterstitialClosed has
		/// run; when false the load starts as soon as the screen is covered.
		/// </summary>
		public static bool transition_after_ad = true;
		public static AdsInterop.AdPosition small_banner_default_pos = AdPosition.Bottom_Centered;
		public static AdsInterop.AdPosition native_default_pos = AdPosition.Bottom_Centered;
		public static AdsInterop.AdSize small_banner_default_size = AdSize.Standard_banner_320x50;
		public static AdsInterop.AdSize native_default_size = new AdSize(320, 80);
		public static Dictionary<Scenes, AdsInterop.AdPosition> small_banner_position_override = new Dictionary<Scenes, AdsInterop.AdPosition>();
		public static Dictionary<Scenes, AdsInterop.AdPosition> native_position_override = new Dictionary<Scenes, AdsInterop.AdPosition>();
		public static Dictionary<Scenes, AdsInterop.AdSize> small_banner_size_override = new Dictionary<Scenes, AdsInterop.AdSize>();
		public static Dictionary<Scenes, AdsInterop.AdSize> native_size_override = new Dictionary<Scenes, AdsInterop.AdSize>();
		/// <summary>
		/// Scenes listed here get their small banner hidden by RefreshBanner, unless
		/// SimulateTransition passed an explicit banner visibility.
		/// </summary>
		public static List<Scenes> not_allowed_small_banner = new List<Scenes>(new Scenes[] {
				Scenes.OBTAVEL_Splash,
				Scenes.Push,
				Scenes.MainMenu
			});
		/// <summary>
		/// ShowBigBanner checks the active scene, which is still the one being left, against this
		/// list.
		/// </summary>
		public static List<Scenes> not_allowed_interstitial = new List<Scenes>(new Scenes[] {
				Scenes.InitScene,
				Scenes.OBTAVEL_Splash,
				Scenes.Push,
				Scenes.RateMeScene
			});
		/// <summary>
		/// Starts empty, so RefreshNative hides the native banner for every scene until entries are
		/// added.
		/// </summary>
		public static List<Scenes> native_allowed = new List<Scenes>();
		/// <summary>
		/// Leaving any of these scenes offers the rate-me dialog in place of the interstitial.
		/// </summary>
		public static List<Scenes> rate_me_after_end = new List<Scenes>(new	 Scenes[] {
				Scenes.NewAdsDemo,
				Scenes.OculistCabinet
			});
		public static List<Scenes> home_ads_after_end = new List<Scenes>(new Scenes[] { Scenes.NewAdsDemo });
	}



	public class SceneLoader : MonoBehaviour
	{
		/// <summary>
		/// Default only means "use transition_method": SwitchToScene replaces it before choosing,
		/// and Awake turns a Default setting into Tween.
		/// </summary>
		public enum TransitionMethod
		{
			Default,
			Tween,
			None
		}
		public delegate void OnSceneLoadedDelegate (Scene from, Scene to);
		public static event OnSceneLoadedDelegate OnSceneLoaded;
		/// <summary>
		/// Invoked from ScreenObscured once the screen is covered, before any ad or rate-me dialog.
		/// </summary>
		public static Action OnScreenObscured;
		/// <summary>
		/// Receives AsyncOperation.progress each frame only when async_load is set; the synchronous
		/// load path never raises it.
		/// </summary>
		public static Action<float> OnLoadProgressChange;

		//Singleton
		public static SceneLoader Instance;
		/// <summary>
		/// Switched to in order by SplashSequence, each held for splash_duration seconds.
		/// </summary>
		public List<Scenes> splash_scenes = new List<Scenes>();
		public bool splash_transition = true;
		public Scenes first_scene = Scenes.MainMenu;
		public Scenes push_scene = Scenes.Push;
		public float splash_duration = 2.0f;
		//SceneLoader


		public float transition_duration = 1.0f;
		public TransitionMethod transition_method = TransitionMethod.Tween;
		/// <summary>
		/// Scene the current or last transition heads for; read when loading and when placing
		/// banners after an ad.
		/// </summary>
		Scenes _target_scene = Scenes.InitScene;
		public bool async_load;
		float saved_time_scale = -1;
		/// <summary>
		/// One-shot banner visibility from SimulateTransition; null lets not_allowed_small_banner
		/// decide, and RefreshBanner clears it after each use.
		/// </summary>
		bool? override_baner_visible = null;
		/// <summary>
		/// Gate polled by WaitForTransitionComplete; reset by SwitchToScene and set by
		/// InterstitialClosed.
		/// </summary>
		bool interstitial_closed = false;
		/// <summary>
		/// True from SwitchToScene until CompleteTransition; while set, further SwitchToScene calls
		/// are dropped, not queued.
		/// </summary>
		bool in_transition = false;
		public GameObject fadeScreen;
		CanvasGroup fade_group;

		/// <summary>
		/// Pending end of a SimulateTransition, run at most once by CompleteSimulatingTransinion.
		/// </summary>
		TweenCallback complete_simulate_transition;

		bool paused = false;
		List<Tween> paused_tweens;

		/// <summary>
		/// Freezes game time and audio while an interstitial is up; the paused flag makes repeated
		/// calls with the same value do nothing. Resuming sets timeScale back to 1.
		/// </summary>
		void PauseTime (bool pause)
		{
			Debug.LogError ("PauseTime " + pause);
			if (pause) {
				if (!paused) {
					paused = true;
					saved_time_scale = Time.timeScale;
					Time.timeScale = 0;
					AudioController.Pause (true);
				}
			} else {
				if (paused) {
					paused = false;
					Time.timeScale = 1;
					AudioController.Pause (false);
				}
			}
		}

		/// <summary>
		/// Only the first instance becomes the singleton and survives scene loads; a later one is
		/// destroyed. The fade screen starts inactive, and SceneTransition activates it when fading in.
		/// </summary>
		void Awake()
		{
			if (!Instance) {
				Instance = this;
				if (transition_method == TransitionMethod.Default) {
					transition_method = TransitionMethod.Tween;
				}
				DontDestroyOnLoad(this.gameObject);

				// SceneTransition tweens the fade screen's CanvasGroup alpha, so one is added when
				// the object lacks it.
				fade_group = fadeScreen.GetComponent<CanvasGroup>();
				SetTargetScene(first_scene);
				if (fade_group == null) {
					fade_group = fadeScreen.AddComponent<CanvasGroup>();
				}
				fadeScreen.gameObject.SetActive (false);


				if(transition_method == TransitionMethod.Default) {
					transition_method = TransitionMethod.Tween;
				}
			} else {
				// Gone at once, so the copy neither subscribes nor runs the splash.
				DestroyImmediate(gameObject);
			}
		}

		/// <summary>
		/// Ad event subscriptions follow the enabled state, so a disabled loader does not react to
		/// an interstitial closing.
		/// </summary>
		void OnEnable()
		{
			Subscribe();
		}

		void OnDisable()
		{
			Unsubscribe();
		}

		// Use this for initialization
		void Start()
		{
			//First load
			splash_transition = true;
			// The flag is forced true just above, so the splash sequence runs on every start
			// whatever the inspector value.
			if (splash_transition) {
				StartCoroutine(SplashSequence());
			}
			AnalyticsManager.LogEvent(AnalyticsEvents.StartApplication, string.Empty);
		}

		/// <summary>
		/// Called by LoadScene once the screen is covered. A shown rate-me dialog stands in for the
		/// ad, so InterstitialClosed runs at once. Otherwise ShowBigBanner shows an interstitial,
		/// whose close event later calls InterstitialClosed, or calls it directly for excluded
		/// scenes.
		/// </summary>
		void ScreenObscured()
		{
			Scenes current_scene = FenveFen.Utils.ToEnum<Scenes>(SceneManager.GetActiveScene().name);

			if (OnScreenObscured != null) {
				OnScreenObscured();
			}
			AudioController.Release(true);

			bool allow_rateme = ShowRateUs(current_scene);
			if (allow_rateme) {
				InterstitialClosed();
			} else {
				ShowBigBanner(current_scene);
			}
		}

		void InterstitialShown()
		{
			PauseTime(true);
		}

		/// <summary>
		/// Ends the ad step of both paths: it resumes time, opens the gate for
		/// WaitForTransitionComplete and finishes a pending SimulateTransition. It also sets the
		/// small and native banners for the target scene, which may not be loaded yet.
		/// </summary>
		void InterstitialClosed()
		{
			PauseTime(false);
			interstitial_closed = true;
			CompleteSimulatingTransinion();
			Scenes target_scene = GetTargetScene();
			RefreshBanner(target_scene);
			RefreshNative(target_scene);
		}

		/// <summary>
		/// Last step of a load; clearing in_transition lets SwitchToScene accept the next request.
		/// </summary>
		void CompleteTransition()
		{
			in_transition = false;
		}

		void OnApplicationQuit()
		{
			PlayerPrefs.Save();
			AnalyticsManager.LogEvent(AnalyticsEvents.CloseApplication, string.Empty);
		}

		public bool IsSceneLoaded(string scene_name)
		{// True if the scene is loaded (but not necessarily active!)
			for (int i = 0; i < SceneManager.sceneCount; i++) {
				Scene thiscene = SceneManager.GetSceneAt(i);
				if (thiscene.name == scene_name && thiscene.isLoaded) {
					return true;
				}
			}
			return false;
		}

		public bool IsSceneActive(string scene_name)
		{
			return SceneManager.GetActiveScene().name.Equals(scene_name);
		}

		public string GetStringCurrentScene()
		{
			return SceneManager.GetActiveScene().name;
		}

		public Scenes GetCurrentScene()
		{
			return FenveFen.Utils.ToEnum<Scenes>(GetStringCurrentScene());
		}

		public Scenes GetTargetScene()
		{
			return _target_scene;
		}

		public void SetTargetScene(Scenes scene)
		{
			_target_scene = scene;
		}

		void Subscribe()
		{
			ManagerGoogle.OnInterstitialClosed += InterstitialClosed;
			ManagerGoogle.OnInterstitialShown += InterstitialShown;
		}

		void Unsubscribe()
		{
			ManagerGoogle.OnInterstitialClosed -= InterstitialClosed;
			ManagerGoogle.OnInterstitialShown -= InterstitialShown;
		}

		/// <summary>
		/// Returns true only when the dialog was actually shown, so ScreenObscured falls back to
		/// the interstitial otherwise.
		/// </summary>
		bool ShowRateUs(Scenes current_scene)
		{
			//Check if we can show rate us to user
			bool can = CanShowRateUs(current_scene) && ExtraRateMeConditions();
			if (can) {
				bool showed = RateMePlugin.RateMeModule.Instance.ShowDialogue(true, false);
				if (showed) {
					return true;
				}
			}
			return false;
		}

		bool ExtraRateMeConditions()
		{
			return true;
		}

		bool CanShowRateUs(Scenes current_scene)
		{
			// True when leaving RateMeScene for another scene, or when the scene being left is in
			// rate_me_after_end; for example, going from OculistCabinet to MainMenu qualifies.
			return (current_scene == Scenes.RateMeScene && GetTargetScene() != current_scene) || SceneLoaderSettings.rate_me_after_end.Contains(current_scene);
		}

		bool CanContinueTransition()
		{
			// With transition_after_ad off this is always true, so the load never waits for an ad.
			return !SceneLoaderSettings.transition_after_ad || interstitial_closed;
		}


		public bool IsLoadingLevel()
		{
			return in_transition;
		}

		public void SwitchToScene(Scenes target_scene, TransitionMethod method = TransitionMethod.Default, float override_duration = -1, LoadSceneMode load_mode = LoadSceneMode.Single)
		{
			// Requests made during a running transition are ignored, including those from
			// SplashSequence and back-key handlers.
			if (!IsLoadingLevel()) {
				SetTargetScene(target_scene);
				in_transition = true;
				// Cleared here so the load waits for this transition's own ad close, not an
				// earlier one.
				interstitial_closed = false;

				if (method == TransitionMethod.Default) {
					method = transition_method;
				}
				// A negative override picks the default: -1 gives transition_duration (1.0 s
				// unless changed), while 0.5 gives 0.5 s.
				float duration = override_duration < 0 ? transition_duration : override_duration;
				AnalyticsManager.LogEvent(AnalyticsEvents.LogScreen, target_scene.ToString());
				switch (method) {
					// None skips the fade and loads at once, but still goes through ScreenObscured
					// and the ad gate.
					case TransitionMethod.None:
						LoadScene(load_mode);
						break;
					case TransitionMethod.Tween:
						TweenLoadScene(fade_group, duration, load_mode);
						break;
				}
			}
		}

		/// <summary>
		/// Started by Start. Each wait uses scaled time, so it stalls while PauseTime holds
		/// timeScale at 0, and a switch requested while the previous fade is still running is
		/// dropped by SwitchToScene.
		/// </summary>
		IEnumerator SplashSequence()
		{
			for (int i = 0; i < splash_scenes.Count; i++) {
				SwitchToScene(splash_scenes[i]);
				yield return new WaitForSeconds(splash_duration);
			}
			// On mobile the push scene comes first when the push service reports news.
			if (Utils.IsMobilePlatform()) {
				SwitchToScene(ObtavelPushService.Instance.AreNewsAvailable() ? push_scene : first_scene);
			} else {
				SwitchToScene(first_scene);
			}
		}

		/// <summary>
		/// The check uses the active scene, still the one being left because the load has not
		/// started; excluded scenes go straight to InterstitialClosed so the transition is not left
		/// waiting.
		/// </summary>
		void ShowBigBanner(Scenes current_scene)
		{
			if (!SceneLoaderSettings.not_allowed_interstitial.Contains(GetCurrentScene())) {
				ManagerGoogle.Instance.ShowFullscreenBanner (false, false);
			} else {
				InterstitialClosed();
			}
		}

		/// <summary>
		/// On mobile, shows or hides the small banner for the target scene, with per-scene position
		/// and size overrides taking precedence over the defaults; returns whether it was shown,
		/// which is false off mobile.
		/// </summary>
		bool RefreshBanner(Scenes target_scene)
		{
			bool enabled = false;
			if (Utils.IsMobilePlatform()) {
				enabled = override_baner_visible != null ? (override_baner_visible == true) : !SceneLoaderSettings.not_allowed_small_banner.Contains(target_scene);
				if (enabled) {
					AdPosition banner_pos = SceneLoaderSettings.small_banner_default_pos;
					AdSize banner_size = SceneLoaderSettings.small_banner_default_size;
					if (SceneLoaderSettings.small_banner_position_override.ContainsKey(target_scene)) {
						banner_pos = SceneLoaderSettings.small_banner_position_override[target_scene];
					}
					if (SceneLoaderSettings.small_banner_size_override.ContainsKey(target_scene)) {
						banner_size = SceneLoaderSettings.small_banner_size_override[target_scene];
					}
					ManagerGoogle.Instance.RefreshSmallBanner (banner_pos, banner_size);
					ManagerGoogle.Instance.ShowSmallBanner (false);
				} else {
					ManagerGoogle.Instance.HideSmallBanner (true);
				}
			}

			// Reset even off mobile, so a SimulateTransition override lasts for one refresh only.
			override_baner_visible = null;
			return enabled;
		}

		/// <summary>
		/// Same pattern as RefreshBanner for the native banner, allowed only for scenes in
		/// native_allowed and with no visibility override.
		/// </summary>
		bool RefreshNative (Scenes target_scene)
		{
			bool _shown = false;
			if (Utils.IsMobilePlatform ()) {
				_shown = SceneLoaderSettings.native_allowed.Contains (target_scene);
				if (_shown) {
					AdPosition pos = SceneLoaderSettings.native_default_pos;
					AdSize size = SceneLoaderSettings.native_default_size;
					if (SceneLoaderSettings.native_position_override.ContainsKey (target_scene)) {
						pos = SceneLoaderSettings.native_position_override[target_scene];
					}
					if (SceneLoaderSettings.native_size_override.ContainsKey (target_scene)) {
						size = SceneLoaderSettings.native_size_override [target_scene];
					}
					ManagerGoogle.Instance.RefreshNativeBanner (pos, size);
					ManagerGoogle.Instance.ShowNativeBanner (false);
				} else {
					ManagerGoogle.Instance.HideNativeBanner (true);
				}
			}
			return _shown;
		}

		/// <summary>
		/// Covers the screen like a scene change without loading a scene. After fading in it shows
		/// an interstitial, or with show_interstitial false finishes at once; finishing calls
		/// on_screen_obscured and then fades back out. in_transition is not set, so SwitchToScene
		/// still accepts requests meanwhile.
		/// </summary>
		public void SimulateTransition(TweenCallback on_screen_obscured, bool show_interstitial = true, float override_duration = -1, bool? banner_visible_on_complete = null)
		{
			override_baner_visible = banner_visible_on_complete;
			float duration = override_duration < 0 ? transition_duration : override_duration;
			// Stored rather than run, because with an interstitial it must wait for
			// InterstitialClosed.
			complete_simulate_transition = delegate() {
				on_screen_obscured();
				SceneTransition(true, null, fade_group, duration);
			};
			SceneTransition(false, delegate() {
				if (show_interstitial) {
					ManagerGoogle.Instance.ShowFullscreenBanner(false, false);
				} else {
					CompleteSimulatingTransinion();
				}
			}, fade_group, duration);
		}

		/// <summary>
		/// Cleared after running so a later InterstitialClosed, such as one ending a real scene
		/// change, does not repeat it.
		/// </summary>
		void CompleteSimulatingTransinion()
		{
			if(complete_simulate_transition != null) {
				complete_simulate_transition();
				complete_simulate_transition = null;
			}
		}

		/// <summary>
		/// Tween path: fade in, then TweenCompleteTransition loads the scene and fades back out,
		/// ending with CompleteTransition.
		/// </summary>
		void TweenLoadScene (CanvasGroup fade_image, float duration, LoadSceneMode load_mode)
		{
			SceneTransition(false, delegate() {
				TweenCompleteTransition(fade_image, duration, load_mode);
			}, fade_image, duration);
		}

		void TweenCompleteTransition (CanvasGroup fade_image, float duration, LoadSceneMode load_mode)
		{
			LoadScene(load_mode, delegate() {
				SceneTransition(true, CompleteTransition, fade_image, duration);
			});
		}

		/// <summary>
		/// Shared by real and simulated transitions. With open set it fades alpha to 0 and then
		/// deactivates the screen; otherwise it activates the screen first and fades to 1.
		/// SetUpdate(true) runs the tweens on unscaled time, so the fades still play while
		/// timeScale is 0.
		/// </summary>
		public static void SceneTransition (bool open, TweenCallback callback, CanvasGroup fade_image, float fadeTime)
		{
			if (open) {
				TweenCallback finish = delegate() {
					fade_image.gameObject.SetActive(false);
					if (callback != null) {
						callback();
					}
				};
				fade_image.DOFade(0, fadeTime).OnComplete(finish).SetUpdate(true);
			} else {
				fade_image.gameObject.SetActive(true);
				fade_image.DOFade(1, fadeTime).OnComplete(callback).SetUpdate(true);
			}
		}

		/// <summary>
		/// Without a callback, as with the None method, the load simply ends with
		/// CompleteTransition.
		/// </summary>
		void LoadScene(LoadSceneMode load_mode, TweenCallback load_complete_callback = null)
		{
			if (load_complete_callback == null) {
				load_complete_callback = CompleteTransition;
			}
			ScreenObscured();
			StartCoroutine(WaitForTransitionComplete(load_complete_callback, load_mode));
		}

		/// <summary>
		/// Polls each frame until the ad gate opens, then loads by the target scene's enum name, so
		/// enum values must match scene names in the build.
		/// </summary>
		IEnumerator WaitForTransitionComplete(TweenCallback callback, LoadSceneMode load_mode)
		{
			while (!CanContinueTransition()) {
				yield return null;
			}

			string level = GetTargetScene().ToString();
			if (async_load) {
				// Progress is forwarded each frame until the operation reports done.
				AsyncOperation a_op = SceneManager.LoadSceneAsync(level, load_mode);
				while (!a_op.isDone) {
					if (OnLoadProgressChange != null) {
						OnLoadProgressChange(a_op.progress);
					}
					Debug.Log("Scene " + level + " loading:  " + a_op.progress + " %");
					yield return null;
				}
			} else {
				SceneManager.LoadScene(GetTargetScene().ToString(), load_mode);
			}

			// Waits until the target scene is active, so the fade-out reveals it and not the
			// previous scene. An additive load never makes it active, so that one waits until it is
			// loaded.
			while (load_mode == LoadSceneMode.Single ? !IsSceneActive(level) : !IsSceneLoaded(level)) {
				yield return null;
			}

			if (callback != null) {
				callback();
			}
		}
	}
}
