/*
 * Keeps a single persistent rate-me controller that decides when the prompt may appear. It shows
 * the prompt either by toggling a panel or by rerouting the scene loader to a dedicated scene, and
 * it records the player's answer in PlayerPrefs. Star, rate-button and close-button clicks arrive
 * through static events subscribed while the module is enabled; each answer updates a counter and
 * hides the dialogue. After one positive rating, two negative ones or five closes, CanShow stays
 * false for good. Otherwise it needs network reachability and 60 seconds since the last hide.
 * Prompt text and voice clip follow the device language.
 */
using FenveFen;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RateMePlugin
{
    [RequireComponent(typeof(AudioSource))]
    public class RateMeModule : MonoBehaviour
    {
        public const FenveFen.Scenes rate_scene = FenveFen.Scenes.RateMeScene;

        /// <summary>
        /// Set by the first Awake; later instances destroy themselves.
        /// </summary>
        public static RateMeModule Instance;

        /// <summary>
        /// PlayerPrefs keys for the three answer counters; the counters persist across sessions and
        /// are read once in Awake.
        /// </summary>
        private string closed_var = "RateMeModule:closed";
        private string negative_var = "RateMeModule:negative";
        private string positive_var = "RateMeModule:positive";

        private int negative_limit = 2;
        private int closed_limit = 5;
        private const float time_interval = 60;
        /// <summary>
        /// Starts one interval in the past so the first check passes at once: at Time.time 0, 0 -
        /// (-60) = 60, which meets the 60-second minimum.
        /// </summary>
        private float last_time = -time_interval;

        private int closed_val;
        private int negative_val;
        private int positive_val;

        private Scenes target_scene;
        private bool positive = false;
        private bool is_shown = false;
       
        /// <summary>
        /// When true the dialogue is a separate scene reached through SceneLoader; when false
        /// rate_me_panel is toggled in place. PanelScript exposes this as IsStatic.
        /// </summary>
        public bool scene_mode = false;
        
       	public AudioClip snd_en;
       	public AudioClip snd_fr;
       	public AudioClip snd_pt;
       	public AudioClip snd_ru;
       	public AudioClip snd_sp;

        public struct LocalisedData
        {
            public AudioClip audio;
            public string txt;

            public LocalisedData(AudioClip clip, string text)
            {
                audio = clip;
                txt = text;
            }
        }


  		private AudioSource src;
        private float audio_pos;
        private string txt_en = "If you like to play with me, please rate me 5 Stars!";
        private string txt_fr = "Si vous aimez jouer avec moi, se il vous plaît noter m'a 5 étoiles!";
        private string txt_pt = "Se você gosta de jogar comigo, por favor classifique-me com 5 estrelas!";
        private string txt_ru = "Если тебе понравилось со мной играть, пожалуйста поставь мне 5 звездочек!";
        private string txt_sp = "Si te gusta jugar conmigo, por favor puntúame con 5 Estrellas!";

        /// <summary>
        /// Filled in Awake with one entry per supported language; GetLang returns only keys present
        /// here.
        /// </summary>
        Dictionary<Languages.Language, LocalisedData> localised_data;


        public GameObject rate_me_panel;

        public string ios_bundle_id = string.Empty;
        public string wp_bundle_id = string.Empty;

        private string android_makret_app_url = "market://details?id=";
        private string ios_market_app_url = "itms-apps://itunes.apple.com/app/";
        private string wp_market_app_url = "ms-windows-store:navigate?appid=";


        private void InitialiseLocalisedData()
        {
            Dictionary<Languages.Language, LocalisedData> ld = new Dictionary<Languages.Language, LocalisedData>();
            ld.Add(Languages.Language.English, new LocalisedData(snd_en, txt_en));
            ld.Add(Languages.Language.French, new LocalisedData(snd_fr, txt_fr));
            ld.Add(Languages.Language.Portuguese, new LocalisedData(snd_pt, txt_pt));
            ld.Add(Languages.Language.Russian, new LocalisedData(snd_ru, txt_ru));
            ld.Add(Languages.Language.Spanish, new LocalisedData(snd_sp, txt_sp));
            localised_data = ld;
        }


        /// <summary>
        /// The first instance becomes Instance, builds the language table, ensures an AudioSource,
        /// survives scene loads and loads the saved counters; any later instance logs a warning and
        /// destroys its object.
        /// </summary>
        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                InitialiseLocalisedData();
                src = GetComponent<AudioSource>();
                if( src == null )
                {
                    src = gameObject.AddComponent<AudioSource>();
                }
                GameObject.DontDestroyOnLoad(this.gameObject);
                GetVariables();
            } else
            {
                Debug.LogWarning("RateMeModule: you have multiple instances of module in your scene");
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Ukrainian gets the Russian text and clip; any language without an entry falls back to
        /// English, so the lookups below never miss a key.
        /// </summary>
        private Languages.Language GetLang()
        {
            var lang = Languages.GetLanguage();
            switch( lang )
            {
                case Languages.Language.Ukrainian:
                    lang = Languages.Language.Russian;
                    break;
            }
            if (!localised_data.ContainsKey(lang))
            {
                lang = Languages.Language.English;
            }

            return lang;
        }

        public string GetLocalisedText()
        {
            return localised_data[GetLang()].txt;
        }

        public AudioClip GetLocalisedAudio()
        {
            return localised_data[GetLang()].audio;
        }

        private void GetVariables()
        {
            closed_val = GetVal(closed_var);
            negative_val = GetVal(negative_var);
            positive_val = GetVal(positive_var);
        }

        private int GetVal(string var)
        {
            return PlayerPrefs.GetInt(var, defaultValue: 0);
        }

        /// <summary>
        /// Saves right after each write so a counter survives an abrupt exit.
        /// </summary>
        private void SetVal(string var, int val)
        {
            PlayerPrefs.SetInt(var, val);
            PlayerPrefs.Save();
        }

        public void OnDisable()
        {
            RateButtonScript.OnRateClicked -= OnRateClicked;
            CloseButton.OnClose -= OnClosed;
            StarScript.OnStarClicked -= OnStarClicked;
        }

        /// <summary>
        /// Handlers are attached only while enabled, so the static events do not call into a
        /// disabled module.
        /// </summary>
        public void OnEnable()
        {
            RateButtonScript.OnRateClicked += OnRateClicked;
            CloseButton.OnClose += OnClosed;
            StarScript.OnStarClicked += OnStarClicked;
        }

        /// <summary>
        /// A positive star counts as an immediate rating; a negative one only records the choice,
        /// so a later rate or close click acts on it.
        /// </summary>
        private void OnStarClicked(bool _positive, float x)
        {
            Debug.Log("OnStarClicked " + _positive);
            positive = _positive;
            if (positive)
            {
                OnRateClicked();
            }
        }

        /// <summary>
        /// Closing after a positive star is treated as rating; otherwise it counts as a close, and
        /// five closes without rating stop further prompts.
        /// </summary>
        private void OnClosed()
        {
            if( positive )
            {
                OnRateClicked();
            } else 
            {
                closed_val++;
                SetVal(closed_var, closed_val);
                ShowDialogue(false, false);
            }
        }

        /// <summary>
        /// A positive answer raises the positive counter and opens the store page; a negative
        /// answer raises the negative counter; both hide the dialogue. Example: a second negative
        /// answer makes negative_val 2, which meets negative_limit and blocks CanShow.
        /// </summary>
        private void OnRateClicked()
        {
            if( positive)
            {
                positive_val++;
                SetVal(positive_var, positive_val);
                RateApplication();

            } else
            {
                negative_val++;
                SetVal(negative_var, negative_val);
                
            }
            ShowDialogue(false, false);
        }


        private void SaveTargetScene(Scenes scene)
        {
            target_scene = scene;
        }

        [ContextMenu("ForseShowDialogue")]
        private void ForseShow()
        {
            ShowDialogue(true, true);
        }

        /// <summary>
        /// Returns true only when the dialogue was actually shown or hidden. Hiding is never gated;
        /// showing needs forse or CanShow, and the context-menu call passes forse to bypass the
        /// limits.
        /// </summary>
        public bool ShowDialogue(bool show = true, bool forse = false)
        {
            bool result = false;
            if (forse || !show || CanShow(Time.time) )
            {
                if( show )
                {
                    // Clears the previous answer, so each showing starts with no positive choice.
                    positive = false;
                }
                // Set before the scene checks, so it changes even when the scene-mode branch below
                // leaves result false.
                is_shown = show;
                if( scene_mode )
                {
                    if( show ) //switching to scene
                    {
                        var current_scene = SceneLoader.Instance.GetTargetScene(); //target because actual current_scene changes during async load
                        // Remembers where the game was heading and substitutes the rate scene, so
                        // hiding later resumes that transition.
                        if (current_scene != rate_scene)
                        {
                            SaveTargetScene(current_scene);
                            SceneLoader.Instance.SetTargetScene(rate_scene);
                            result = true;
                        } else
                        {
                            Debug.LogError("RateMeModule: Do not call transition to RateMeScene directly! Use RateMeModule.Instance.ShowDialogue() before normal transition to the scene you need. RateMeModule will override transition order itself");
                        }
                    } else if (SceneLoader.Instance.GetCurrentScene() == rate_scene)
                    {
                        SceneLoader.Instance.SwitchToScene(target_scene);
                        result = true;
                    }
                }

                if( !scene_mode )
                {
                    ActivatePanel(show);
                    result = true;
                }

                // Every hide restarts the 60-second wait and stops the voice clip.
                if (!show)
                {
                    last_time = Time.time;
                    PlaySound(false);
                }
            }

            return result;
        }

        public void PlaySound(bool play)
        {
            if (play)
            {
                // Sound settings mute the source instead of skipping playback, so the clip still
                // starts when sounds are off.
                var muteFlag = !GameSettings.IsSoundsEnabled();
                src.clip = GetLocalisedAudio();
                src.mute = muteFlag;
                src.Play();
            }
            else
            {
                src.Stop();
            }
        }

        public void PuauseAudio(bool pause)
        {
        }

        private void ActivatePanel(bool show)
        {
            if (rate_me_panel != null)
            {
                rate_me_panel.SetActive(show);
            }
            else
            {
                Debug.LogError("RateMeModule: rate_me_panel not set");
            }
        }

        private bool CanShow( float t )
        {
            // All five conditions must hold. Example: with positive_val 0, negative_val 1,
            // closed_val 4, a network connection and 60 s since the last hide, it returns true;
            // one more close makes closed_val 5 and it returns false.
            return IsOnline() && (t - last_time) >= time_interval && positive_val < 1 && negative_val < negative_limit && closed_val < closed_limit;
        }

        private bool IsOnline()
        {
            // Either LAN or carrier reachability counts as online; no reachability blocks showing.
            return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork |
                Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
        }

        public bool IsVisible()
        {
            return is_shown;
        }

        /// <summary>
        /// Rates the application. Uses a device OS to launch correct market application
        /// If your app package is not accessible, nothing will happen
        /// </summary>

        public void RateApplication()
        {
            string app = GetAppAlias();

            if (!string.IsNullOrEmpty(app))
            {
                string url = GetAppMarketURL(app);
                Debug.Log("RateMeDialogue: open URL=" + url);
                Application.OpenURL(url);
            }
            else
            {
                Debug.LogError("RateMeDialogue: package_name is empty");
            }
        }

        private string GetAppAlias()
        {
            return Application.bundleIdentifier;
        }

        /// <summary>
        /// iOS and the three Windows Store player types get their own scheme; every other platform,
        /// the editor included, gets the Android market scheme.
        /// </summary>
        private string GetAppMarketURL(string app_alias)
        {
            string url = string.Empty;
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    url = ios_market_app_url + app_alias;
                    break;
                case RuntimePlatform.WSAPlayerX86:
                case RuntimePlatform.WSAPlayerX64:
                case RuntimePlatform.WSAPlayerARM:
                    url = wp_market_app_url + app_alias;
                    break;
                default:
                    url = android_makret_app_url + app_alias;
                    break;
            }
            return url;
        }
    }

}
