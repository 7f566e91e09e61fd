using System;
using Firebase.Analytics;
using UnityEngine;

namespace FenveFen
{
    /// <summary>
    /// This class manages analytics with up to 2 selected providers and logs them automatically
    /// </summary>
    public static class AnalyticsManager
    {
        //Max message lenth for event name = 40 for firebase
        private const int event_name_limit = 40;
        
        /// <summary>
        /// Logs certain event in all active providers
        /// </summary>
        /// <param name="_event">Event type</param>
        /// <param name="_message">Message for the event.
        /// For PromoPlugin events use promo id instead of promo name.
        /// For LogScreen "Main menu" - main menu, ["Level1", "Level2", "Level3", ..] - select level
        /// ["Start", "CustomMode", "Puzzle Standard", "Puzzle Rel", "Puzzle Swap", "Puzzle Memory", "Puzzle Simple", "Trial", "Stats", "Stats zoomStats", "Ins"] - game process
        /// ["Menu", "Restart level", "Close game", "Play again level"] - windows after win or lose</param>
        


        public static void LogEvent(AnalyticsEvents _event, string _message = "")
        {
            // Both providers are called on every event. Google Analytics is skipped when its
            // instance is null.
            LogGoogleAnalyticsEvent(_event, _message);
            LogFirebaseEvent(_event, _message);
        }

        private static void LogGoogleAnalyticsEvent(AnalyticsEvents _event, string _message)
        {
            if (GoogleAnalytics.Instance != null)
            {
                string category = null;
                string action = null;
                // Label and value are the same for every Google Analytics event.
                string label = "";
                int value = 0;

                switch (_event)
                {
                    case AnalyticsEvents.LogScreen:
                        GoogleAnalytics.Instance.LogScreen(_message);
                        break;

                    case AnalyticsEvents.Custom:
                        category = _event.ToString();
                        action = _message;
                        break;

                    case AnalyticsEvents.StartApplication:
                    case AnalyticsEvents.CloseApplication:
                        category = _event.ToString();
                        action = _event.ToString();
                        break;

                    case AnalyticsEvents.BannerClicked:
                        category = "AdMob Clicks";
                        action = "Banner clicked";
                        break;

                    case AnalyticsEvents.InterstitialClicked:
                        category = "AdMob Clicks";
                        action = "Interstitial clicked";
                        break;

                    case AnalyticsEvents.OpenPub:
                        category = "Promo";
                        action = "OpenURL " + PromoPlugin.ServiceUtils.GetPlatformName() + ": MoreGames";
                        break;

                    case AnalyticsEvents.OpenPromo:
                        category = "Promo";
                        action = "OpenURL " + PromoPlugin.ServiceUtils.GetPlatformName() + ": " + _message;
                        break;

                    case AnalyticsEvents.NeatPlugError:
                        category = "Ads";
                        action = "NeatPlugError: " + _message;
                        break;

                    case AnalyticsEvents.HomeAdsError:
                        category = "Ads";
                        action = "HomeAdsError: " + _message;
                        break;
                }

                if (!string.IsNullOrEmpty(category) && !string.IsNullOrEmpty(action))
                {
                    GoogleAnalytics.Instance.LogEvent(category, action, label, value);
                }
            }
        }

        private static void LogFirebaseEvent(AnalyticsEvents _event, string _message)
        {
            switch (_event)
            {
                case AnalyticsEvents.StartApplication:
                case AnalyticsEvents.CloseApplication:
                    // Start and close use the bare enum name with no "C_" prefix, so they stay
                    // apart from the custom events below.
                    FirebaseAnalytics.LogEvent(_event.ToString());
                    break;

                case AnalyticsEvents.OpenPub:
                case AnalyticsEvents.OpenPromo:
                case AnalyticsEvents.Custom:
                case AnalyticsEvents.NeatPlugError:
                case AnalyticsEvents.HomeAdsError:
                    // The "C_" prefix counts toward the 40-character limit. For a 50-character
                    // message, "C_" plus the message is 52 characters, which is cut to 40, so only
                    // the first 38 message characters are kept. A null message gives "C_".
                    _message = "C_" + _message;
                    FirebaseAnalytics.LogEvent(_message.Substring(0, Mathf.Min(_message.Length, event_name_limit)));
                    break;

                case AnalyticsEvents.LogScreen:
                    // The screen name goes into the content type parameter with the game-mode
                    // suffix appended.
                    FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSelectContent, new Parameter[] {
                       new Parameter(FirebaseAnalytics.ParameterContentType, _message + GetGameMode()),
                       new Parameter(FirebaseAnalytics.ParameterItemCategory, "GameMode") });
                    break;
            }
        }

        /// <summary>
        /// Returns "_" plus the level only for a positive level, for example "_3" for level 3, and
        /// an empty string otherwise.
        /// </summary>
        public static string GetGameMode()
        {
            var mode = string.Empty;
            var level = 0;
            if (level > 0)
            {
                mode = "_" + level;
            }
            return mode;
        }
    }
}
