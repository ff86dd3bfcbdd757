/*
 * Debug command that posts to the server's cheat endpoint for resetting all hero quest chains,
 * then requests a forced quest sync. The request is queued through QuestWebRedeemer, and either
 * outcome advances that queue.
 */
using BravoNor.Application;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using WebRequest = BravoNor.Multiplayer.Networking.WebRequest;

namespace BravoNor.Quests
{
    public class DebugResetHeroQuestsCommand : HeroesCommand
    {
        private const string CHEAT_RESET_ALL_HERO_CHAINS = "/cheat/quests/v1/resetAllHeroChains";

        [Inject]
        public QuestWebRedeemer QuestWebRedeemer { private get; set; }
        
        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        [Inject]
        public ServerEnvironment ServerEnvironment { private get; set; }
        
        [Inject]
        public WebRequestProcessor RequestProcessor { private get; set; }

        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }

        public override void Execute()
        {
            ResetAllHeroChains();
            
            // The sync runs as an isolated request with SyncLevelRequired.Force after the reset is
            // queued.
            QuestProvider.LoadAvailableQuestsAndSync(new QuestProviderImpl.IsolatedSyncRequest { LevelRequired = Engine.Utilities.SyncLevelRequired.Force } );
        }

        public virtual void ResetAllHeroChains()
        {
            // No parameters are sent; the fixed path alone selects the reset of all hero chains.
            string url = ServerEnvironment.GetBaseMultiplayerUrl() + CHEAT_RESET_ALL_HERO_CHAINS;
            // Both callbacks call TriggerNextRequest, so the redeemer queue keeps moving whether
            // the reset succeeds or fails.
            WebRequest request = WebRequestFactory.CreateStringPostRequest(url,
                () =>
                {
                    QuestWebRedeemer.TriggerNextRequest();
                },
                (doNothingOnFail) =>
                {
                    QuestWebRedeemer.TriggerNextRequest();
                });
            
            // The headers are set before queuing, so the request carries auth and version data
            // whenever it is sent.
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            
            QuestWebRedeemer.EnqueueAndTrigger(new WebQuestRedemption(RequestProcessor, request));

        }
    }
}
