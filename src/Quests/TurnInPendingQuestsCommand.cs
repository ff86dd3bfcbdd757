/*
 * Keeps the command alive while pending quests are turned in, and releases it once the
 * redemption-completed signal fires.
 */
using BravoNor.Application;
using strange.extensions.command.impl;

namespace BravoNor.Quests {

    public class TurnInPendingQuestsCommand : HeroesCommand {
    	[Inject]
		public QuestProvider QuestProvider { private get; set; }

    	[Inject]
        public QuestRedemptionCompletedSignal QuestRedemptionCompletedSignal { private get; set; }
    	
        public override void Execute()
        {
            Retain();
            // The listener is attached before TurnInPendingQuests runs, so a completion dispatched
            // during that call is still caught.
            QuestRedemptionCompletedSignal.AddListener(HandleRedemptionCompleted);
            bool sentSyncRequest = QuestProvider.TurnInPendingQuests();

            if (!sentSyncRequest) {
                // With no sync request sent, completion is run directly, which removes the
                // listener and releases the command.
                HandleRedemptionCompleted();
            }
        }

        private void HandleRedemptionCompleted()
        {
            QuestRedemptionCompletedSignal.RemoveListener(HandleRedemptionCompleted);
            Release();
        }
    }
}
