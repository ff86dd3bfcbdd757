/*
 * Debug command that asks the server's cheat endpoint to grant a hero quest chain for the hero and
 * quest in HeroQuestInfo, then requests a forced quest sync. The POST goes through
 * QuestWebRedeemer's queue, and both success and failure advance that queue.
 */
using BravoNor.Application;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using WebRequest = BravoNor.Multiplayer.Networking.WebRequest;

namespace BravoNor.Quests
{
    public class DebugGrantHeroQuestCommand : HeroesCommand
    {
        private const string CHEAT_GRANT_HERO_CHAIN = "/cheat/quests/v1/grantHeroChain?heroId={0}&questId={1}";

        [Inject]
        public HeroQuestInfo HeroQuestInfo { private get; set; }
        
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
            GrantHeroChain(HeroQuestInfo.HeroId, HeroQuestInfo.QuestId);
            // The sync runs as an isolated request with SyncLevelRequired.Force, right after the
            // grant is queued.
            QuestProvider.LoadAvailableQuestsAndSync(new QuestProviderImpl.IsolatedSyncRequest { LevelRequired = Engine.Utilities.SyncLevelRequired.Force });
        }

        public virtual void GrantHeroChain(string heroId, string questId)
        {
            // The path is appended to the multiplayer base URL before formatting, so {0} and {1}
            // become the hero id and the quest id in the query string.
            string url = string.Format(ServerEnvironment.GetBaseMultiplayerUrl() + CHEAT_GRANT_HERO_CHAIN, heroId, questId);
            // Success and failure both call TriggerNextRequest, so a failed cheat call does not
            // hold back later queued quest requests. The failure argument is ignored.
            WebRequest request = WebRequestFactory.CreateStringPostRequest(url, 
                () =>
                {
                    QuestWebRedeemer.TriggerNextRequest();
                },
                (doNothingOnFail) =>
                {
                    QuestWebRedeemer.TriggerNextRequest();
                });
            
            // The auth token and version headers are added before queuing, so the request is
            // complete whenever the redeemer sends it.
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            
            QuestWebRedeemer.EnqueueAndTrigger(new WebQuestRedemption(RequestProcessor, request));
        }
    }
}
