/*
 * Command that, when executed, stops the quest provider's scheduled refresh through the injected
 * provider.
 */
using BravoNor.Application;

namespace BravoNor.Quests
{
    public class HaltScheduledQuestRefreshCommand : HeroesCommand
    {
        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        public override void Execute()
        {
            QuestProvider.HaltScheduledRefresh();
        }
    }
}
