/*
 * Passes the injected quest event config and progress amount to QuestProgressRecorder. The
 * recorder records the event, stores and persists the quest's state, and adds a history record.
 */
using BravoNor.Application;
using BravoNor.Core.Data;
using strange.extensions.command.impl;

namespace BravoNor.Quests
{
    public class RecordQuestProgressCommand : HeroesCommand
    {
        [Inject]
        public QuestEventConfig QuestEventConfig { private get; set; }

        [Inject]
        public int Progress { private get; set; }

        [Inject]
        public QuestProgressRecorder QuestProgressRecorder { private get; set; }

        public override void Execute()
        {
            QuestProgressRecorder.RecordQuestProgress(QuestEventConfig.QuestId, QuestEventConfig.EventId, Progress);
        }
    }
}
