/*
 * Implements the locale bridge by forwarding each call straight to a native function compiled into
 * the iOS player binary.
 */
using System.Runtime.InteropServices;

namespace BravoNor.Application
{
    /// <summary>
    /// Reads the current NSLocale through native code linked into the iOS player.
    /// </summary>
    public class IOSPlatformBridge : NativePlatformBridge
    {
        /// <summary>
        /// "__Internal" binds to symbols statically linked into the app itself rather than to a
        /// separate library, and the returned C string is marshaled into a managed string.
        /// </summary>
        [DllImport("__Internal")]
        private static extern string GetNativeCountryCode();

        [DllImport("__Internal")]
        private static extern string GetNativeLanguageCode();

        [DllImport("__Internal")]
        private static extern string GetNativeLanguageScriptCode();

        public string GetRawCountryCode()
        {
            return GetNativeCountryCode();
        }

        public string GetRawLanguageCode()
        {
            return GetNativeLanguageCode();
        }

        public string GetRawLanguageScriptCode()
        {
            return GetNativeLanguageScriptCode();
        }
    }
}
