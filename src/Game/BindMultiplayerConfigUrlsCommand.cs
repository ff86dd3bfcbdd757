/*
 * Works out the multiplayer base URL and publishes a MultiplayerUrlFactory for it as a
 * cross-context singleton.
 */
using BravoNor.Application;
using BravoNor.Multiplayer.Config;
using BravoNor.NetworkRequest;
using UnityEngine;

namespace BravoNor.Game
{
    public class BindMultiplayerConfigUrlsCommand : TimedCommand
    {
        [Inject]
        public ServerEnvironment ServerEnvironment { private get; set; }

        protected override void OnExecute()
        {
            // A non-empty value stored locally under "pvpUrlKey" takes priority over the server
            // environment's URL.
            var baseUrl = PlayerPrefs.GetString("pvpUrlKey", string.Empty);

            if (string.IsNullOrEmpty(baseUrl))
                baseUrl = ServerEnvironment.GetBaseMultiplayerUrl();

            var multiplayerUrlFactory = new MultiplayerUrlFactory();
            multiplayerUrlFactory.SetUrl(baseUrl);

            // Binding cross-context makes the same factory instance injectable in other contexts.
            injectionBinder.Bind<MultiplayerUrlFactory>().ToValue(multiplayerUrlFactory).CrossContext().ToSingleton();
        }
    }
}
