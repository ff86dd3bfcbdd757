using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Game
{
    /// <summary>
    /// The config is kept per platform; builds that are neither Android nor iOS use Android's.
    /// </summary>
    public class GatsKeyProviderComponent : GatsKeyProvider
    {
        [Inject]
        public DefineReader DefineReader { private get; set; }

        public string GetGatsKey()
        {
            return (DefineReader.IsIOS() ? GatsPlatforms.ios : GatsPlatforms.android).ToString();
        }
    }
}
