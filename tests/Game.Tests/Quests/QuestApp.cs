using BravoNor.Engine.Data;
using BravoNor.Quests;

namespace Game.Tests.Quests
{
    // The app as the host starts it for a returning player who has finished the competitive onboarding, so its
    // start-up sync loads the quests.
    internal static class QuestApp
    {
        public static AppHost Start()
        {
            AppHost app = AppHost.StartReturningPlayer(true, UserTag.Competitve_Onboarding_Complete);
            QuestProvider quests = app.Get<QuestProvider>();
            app.RunUntil(() => quests.GetActiveQuests().Exists(id => !id.StartsWith("F_")));
            return app;
        }
    }
}
