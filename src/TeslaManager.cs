using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor
{
    /// <summary>
    /// Opens the customer help pages. Their address comes from the remote configuration; with none
    /// configured there is nothing to open.
    /// </summary>
    public class TeslaManager
    {
        public const string HELP_URL_GATS_KEY = "HelpUrl";

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public void OpenHelp()
        {
            string helpUrl = GatsClient.GetStringProperty(HELP_URL_GATS_KEY, string.Empty);
            if (string.IsNullOrEmpty(helpUrl))
            {
                ChannelLogger.LogWarning("COMMANDS", "No help url configured.");
                return;
            }
            UnityEngine.Application.OpenURL(helpUrl);
        }
    }
}
