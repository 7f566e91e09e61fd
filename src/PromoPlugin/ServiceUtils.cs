using UnityEngine;

namespace PromoPlugin
{
    public static class ServiceUtils
    {
        public static string GetPlatformName()
        {
            return Application.platform.ToString();
        }

        /// <summary>
        /// Promotes other apps only: the game's own bundle is never allowed.
        /// </summary>
        public static bool IsAppAllowed(string bundle)
        {
            return bundle != Application.bundleIdentifier;
        }
    }
}
