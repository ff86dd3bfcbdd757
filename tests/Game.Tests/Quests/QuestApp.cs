using System;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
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

        // Syncs the quests as the server sync set does for a quest sync request, and waits for the answer.
        public static bool SyncQuests(this AppHost app)
        {
            bool? done = null;
            app.Get<SyncQuestsSignal>().Dispatch(new Request(success => done = success) { LevelRequired = SyncLevelRequired.Force });
            return app.RunUntil(() => done.HasValue) && done.Value;
        }

        private class Request : SyncRequest
        {
            private readonly Action<bool> Done;

            public Request(Action<bool> done)
            {
                Done = done;
            }

            public override void OnCompletion(bool success)
            {
                Done(success);
            }
        }
    }
}
