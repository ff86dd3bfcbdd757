using BravoNor.Application;

namespace BravoNor.Common
{
    /// <summary>
    /// The platform comes from the build defines; builds that are neither Android nor iOS, the
    /// editor included, use the Android content.
    /// </summary>
    public class UnityPlatformProvider : IPlatformProvider
    {
        private readonly DefineReader Defines;

        public UnityPlatformProvider(DefineReader defines)
        {
            Defines = defines;
        }

        public string GetPlatformString<T>(T platform) where T : struct
        {
            return platform.ToString();
        }

        public string GetPlatformAssetBundleFolder()
        {
            return Defines.IsIOS() ? "iOS" : "Android";
        }
    }
}
