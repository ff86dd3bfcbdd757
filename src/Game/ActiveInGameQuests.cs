/*
 * Keeps the quests that are live during a match. Each activation builds a processor for the quest,
 * subscribes that processor's effect handler to the quest's trigger through the notifier and
 * router, then stores the processor. Callers read a snapshot of the stored processors.
 */
using System.Collections.Generic;
using System.Linq;
using BravoNor.Engine;
using BravoNor.Quests;

namespace BravoNor.Game {
    public class ActiveInGameQuests {
        private readonly List<QuestProcessor> Processors = new List<QuestProcessor>();

        [Inject]
        public QuestProcessorFactory ProcessorFactory { private get; set; }

        [Inject]
        public EffectRouter Router { private get; set; }

        [Inject]
        public QuestTriggerNotifier Notifier { private get; set; }

        public void ActivateQuest(string questId, QuestDefinition quest) {
            QuestProcessor processor = ProcessorFactory.CreateQuestProcessor(questId, quest);
            Notifier.RegisterForEffects(quest.Trigger, Router, processor.ProcessEffect);
            Processors.Add(processor);
        }

        public List<QuestProcessor> GetProcessors() {
            // ToList hands back a new list, so callers can add to it or remove from it without
            // touching the stored processors.
            return Processors.ToList();
        }
    }
}
