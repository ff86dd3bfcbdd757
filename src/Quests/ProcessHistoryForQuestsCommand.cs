/*
 * Replays the recorded game history through processors for the events of every active quest.
 * Execute first gathers one processor per supported event config into a single composite
 * processor. It then retains the command and starts a coroutine that feeds each history record to
 * that processor, yielding a frame at regular intervals so a long history is spread over several
 * frames. Release is called only after the last record, which keeps the command alive across those
 * frames.
 */
using System.Collections;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using strange.extensions.injector.api;

namespace BravoNor.Quests
{
    public class ProcessHistoryForQuestsCommand : HeroesCommand
    {
        public const int MAX_RECORDS_BETWEEN_FRAMES = 500;
        public GameEventRecordProcessor QuestRecordProcessor = new GameEventRecordProcessor();

        [Inject]
        public GameEventRecordProcessorFactoryMap GameEventRecordProcessorFactoryMap { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        [Inject]
        public QuestDataService QuestDataService { private get; set; }

        [Inject]
        public History History { private get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        public override void Execute()
        {
            AddQuestProcessors();

            // Retain keeps the command alive after Execute returns; the Release at the end of the
            // coroutine is its matching call.
            Retain();
            RoutineRunner.StartCoroutine(ProcessRecordsInBatch());
        }

        IEnumerator ProcessRecordsInBatch()
        {
            var records = History.GetRecords();
            for (int i = 0; i < records.Count; i++)
            {
                var record = records[i];
                QuestRecordProcessor.ProcessRecord(record);

                // Because i starts at 0, the first yield comes right after record 0 and later ones
                // after records 500, 1000 and so on; 1200 records therefore yield three times.
                if (i % MAX_RECORDS_BETWEEN_FRAMES == 0)
                {
                    yield return 0;
                }
            }

            HandleProcessingComplete();
            Release();
        }

        void AddQuestProcessors()
        {
            var activeQuestIds = QuestProvider.GetActiveQuests();
            foreach (var activeQuestId in activeQuestIds)
            {
                var quest = QuestDataService.GetQuest(activeQuestId);
                foreach (var config in quest.QuestEvents)
                {
                    AddProcessor(config);
                }
            }
        }

        void AddProcessor(GameEventConfig config)
        {
            // A config with no post-animation factory is skipped, so its event adds no processor
            // and is never fed history records.
            var factory = GameEventRecordProcessorFactoryMap.GetPostAnimationFactory(config);

            if (factory != null)
            {
                QuestRecordProcessor.AddProcessor(factory.CreateProcessor(config));
            }
        }

        void HandleProcessingComplete()
        {

        }
    }
}
