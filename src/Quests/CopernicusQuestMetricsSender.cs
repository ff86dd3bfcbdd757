/*
 * Sends quest analytics events and per-reward currency events through signals. SendQuestMetrics
 * computes the seconds since the quest started. For a known quest it sends a funnel event when the
 * quest is a feature-unlock quest, and a standard event in every case. An unknown quest gets a
 * logged warning and an event named "unknown". SendGameCurrencyMetrics reads the quest's rewards
 * and the local inventory and sends one event per currency type present, plus one event per pack.
 * The funnel path reads and writes persisted funnel progress, so a funnel number is sent only when
 * it exceeds the last one stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Inventory;
using BravoNor.Progression;
using BravoNor.Utilities;


namespace BravoNor.Quests
{
    public class CopernicusQuestMetricsSender
    {
        [Inject]
        public QuestDataService QuestDataService { private get; set; }

        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }

        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }

        [Inject]
        public BravoNor.Engine.ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public BravoNor.Utilities.DateTimeFactory DateTimeFactory { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public FunnelProgressPersister FunnelProgressPersister { private get; set; }

        [Inject]
        public SendCopernicusQuestEventSignal SendCopernicusQuestEventSignal { private get; set; }

        [Inject]
        public SendCopernicusFuQuestEventSignal SendCopernicusFuQuestEventSignal { private get; set; }

        [Inject]
        public SendCopernicusGameCurrencyEventSignal SendCopernicusGameCurrencyEventSignal { private get; set; }

        [UsedImplicitly]
        public CopernicusQuestMetricsSender()
        {
        }

        /// <summary>
        /// questData must not be null, because its start time and rewards feed every event sent
        /// from here. The elapsed time is taken once, so the funnel event and the standard event
        /// carry the same value.
        /// </summary>
        public virtual void SendQuestMetrics(string questId, [NotNull] ClientQuestData questData,
            CopernicusQuestEventType eventType)
        {
            int timeToCompletion = GetTimeToCompletion(questData);
            if (QuestDataService.Exists(questId))
            {
                QuestConfig questConfig = QuestDataService.GetQuest(questId);

                // Feature-unlock quests can be reported twice: once as a funnel event (unless it
                // was already reported) and once as a standard event.
                if (QuestDefinitionUtils.IsFeatureUnlockQuest(questConfig))
                {
                    DispatchFunnelQuestEvent(questId, questConfig, timeToCompletion, eventType);
                }

                DispatchStandardQuestEvent(questId, questConfig, questData, timeToCompletion, eventType);
            }
            else
            {
                ChannelLogger.LogWarning("QUESTS", "Sending metrics for unknown quest: " + questId);

                DispatchUnknownQuestEvent(questId, questData, timeToCompletion, eventType);
            }
        }

        private int GetTimeToCompletion(ClientQuestData questData)
        {
            // Whole seconds from the quest's UTC start to now, truncated by the cast: a quest
            // started 90.7 s ago gives 90.
            return (int) (DateTimeFactory.UtcNow() - questData.UtcStartTime).TotalSeconds;
        }

        private void DispatchFunnelQuestEvent(string questId, QuestConfig questConfig, int deltaT,
            CopernicusQuestEventType eventType)
        {
            int funnelNumber = FeatureUnlockUtils.GetQuestFunnelNumber(questId);

            FunnelPersistence persistence = FunnelProgressPersister.LoadOrCreate();

            // Funnel numbers are reported in increasing order only. With LastCompletedFunnelEvent
            // at 3, a quest with funnel 3 or lower sends nothing, while funnel 4 is sent and
            // stored as the new last value.
            if (funnelNumber <= persistence.LastCompletedFunnelEvent)
            {
                return;
            }

            var copernicusEvent = new CopernicusFuQuestEvent
            {
                QuestID = questId,
                QuestName = questConfig.Title,
                QuestDescription = questConfig.Description,
                FunnelNumber = funnelNumber,
                RewardType = "feature",
                TimeToComplete = deltaT,
                EventType = eventType.ToString()
            };

            // The progress is written before the signal is dispatched. It stores the new funnel
            // number and resets the time spent on the current event to 0.
            persistence.LastCompletedFunnelEvent = funnelNumber;
            persistence.TimeSpentSoFarOnCurrentEvent = 0;
            FunnelProgressPersister.Write(persistence);

            SendCopernicusFuQuestEventSignal.Dispatch(copernicusEvent);
        }

        private void DispatchStandardQuestEvent(string questId, QuestConfig questConfig, ClientQuestData questData,
            int deltaT, CopernicusQuestEventType eventType)
        {
            CopernicusQuestEvent copernicusEvent = CreateCopernicusQuestEvent(questId, deltaT, eventType, questData);

            copernicusEvent.QuestName = questConfig.Title;
            copernicusEvent.QuestDescription = questConfig.Description;

            SendCopernicusQuestEventSignal.Dispatch(copernicusEvent);
        }

        private void DispatchUnknownQuestEvent(string questId, ClientQuestData questData, int deltaT,
            CopernicusQuestEventType eventType)
        {
            CopernicusQuestEvent copernicusEvent = CreateCopernicusQuestEvent(questId, deltaT, eventType, questData);

            copernicusEvent.QuestName = "unknown";
            copernicusEvent.QuestDescription = "unknown";

            SendCopernicusQuestEventSignal.Dispatch(copernicusEvent);
        }

        private static CopernicusQuestEvent CreateCopernicusQuestEvent(string questId, int deltaT,
            CopernicusQuestEventType eventType, ClientQuestData questData)
        {
            // Reward amounts come from the client quest data, so both the standard and the
            // unknown-quest events carry gem, silver and spark amounts even when no quest config
            // exists.
            QuestReward rewards = QuestRewardUtils.PullQuestRewardFromClientQuestData(questData);
            CopernicusQuestEvent questEventMetrics = new CopernicusQuestEvent
            {
                QuestID = questId,
                TimeToComplete = deltaT,
                EventType = eventType.ToString(),
                RewardType = "gems",
                GemRewardGemAmount = rewards.gems,
                SilverRewardAmount = rewards.silver,
                SparkRewardAmount = rewards.sparks
            };
            return questEventMetrics;
        }

        /// <summary>
        /// Each reward type in the list from GetRewardTypes is checked on its own, so a quest that
        /// grants gems and two packs sends one gem event and two pack events.
        /// </summary>
        public virtual void SendGameCurrencyMetrics([NotNull] ClientQuestData questData)
        {
            QuestReward rewards = QuestRewardUtils.PullQuestRewardFromClientQuestData(questData);
            List<QuestRewardType> rewardTypes = QuestRewardUtils.GetRewardTypes(rewards, 5);
            PlayerInventory localPlayerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();

            if (rewardTypes.Contains(QuestRewardType.Gems))
            {
                SendMetricsForGemRewards(rewards, localPlayerInventory);
            }

            if (rewardTypes.Contains(QuestRewardType.Silver))
            {
                SendMetricsForSilverAwards(rewards, localPlayerInventory);
            }

            if (rewardTypes.Contains(QuestRewardType.Sparks))
            {
                SendMetricsForSparkRewards(rewards, localPlayerInventory);
            }

            if (rewardTypes.Contains(QuestRewardType.Pack))
            {
                SendMetricsForPackRewards(rewards);
            }

            if (rewardTypes.Contains(QuestRewardType.Card))
            {
                SendMetricsForCardRewards(rewards, localPlayerInventory);
            }
        }

        private void SendMetricsForGemRewards(QuestReward rewards, PlayerInventory localPlayerInventory)
        {
            int gems = rewards.gems;

            // The balance after the event is the inventory value plus the reward, which reads the
            // inventory as the pre-reward balance: 100 gems held plus a 20-gem reward reports 120.
            // Quest gems are added to the earned total, while the purchased total is sent
            // unchanged.
            var metricsEvent = new CopernicusGameCurrencyEvent
            {
                Amount = gems,
                CurrentBalanceAfterEvent = localPlayerInventory.GetTotalGems() + gems,
                TotalGrindGemsBalanceAfterEvent = localPlayerInventory.GemsEarned + gems,
                TotalPurchasedGemsBalanceAfterEvent = localPlayerInventory.GemsPurchased,
                Source = CopernicusGameCurrencySource.QuestComplete,
                Type = CopernicusGameCurrencyType.Gem,
                SubType = string.Empty
            };

            SendCopernicusGameCurrencyEventSignal.Dispatch(metricsEvent);
        }

        private void SendMetricsForSilverAwards(QuestReward rewards, PlayerInventory localPlayerInventory)
        {
            int silver = rewards.silver;

            // Same rule as for gems, using available silver: 50 held plus 30 rewarded reports 80.
            var metricsEvent = new CopernicusGameCurrencyEvent
            {
                Amount = silver,
                CurrentBalanceAfterEvent = localPlayerInventory.GetAvailableSilver() + silver,
                Source = CopernicusGameCurrencySource.QuestComplete,
                Type = CopernicusGameCurrencyType.Silver,
                SubType = string.Empty
            };

            SendCopernicusGameCurrencyEventSignal.Dispatch(metricsEvent);
        }

        private void SendMetricsForSparkRewards(QuestReward rewards, PlayerInventory localPlayerInventory)
        {
            int sparks = rewards.sparks;

            // Uses the Sparks field plus the reward: 10 held plus 5 rewarded reports 15.
            var metricsEvent = new CopernicusGameCurrencyEvent
            {
                Amount = sparks,
                CurrentBalanceAfterEvent = localPlayerInventory.Sparks + sparks,
                Source = CopernicusGameCurrencySource.QuestComplete,
                Type = CopernicusGameCurrencyType.Sparks,
                SubType = string.Empty
            };

            SendCopernicusGameCurrencyEventSignal.Dispatch(metricsEvent);
        }

        private void SendMetricsForPackRewards(QuestReward rewards)
        {
            // Sends one event per entry in rewards.pack, with Amount 1 and the entry as SubType
            // and no balance field. An empty list sends nothing.
            for (int i = 0; i < rewards.pack.Count; i++)
            {
                var metricsEvent = new CopernicusGameCurrencyEvent
                {
                    Amount = 1,
                    Source = CopernicusGameCurrencySource.QuestComplete,
                    Type = CopernicusGameCurrencyType.Pack,
                    SubType = rewards.pack[i]
                };

                SendCopernicusGameCurrencyEventSignal.Dispatch(metricsEvent);
            }
        }

        private void SendMetricsForCardRewards(QuestReward rewards, PlayerInventory localPlayerInventory)
        {
            // A missing card id becomes -1. TryGetValue leaves the count at 0 when the card is not
            // owned, so a first copy reports a balance of 1, and a player who owned 2 copies gets
            // a report of 3.
            int cardId = rewards.cardId ?? -1;
            int cardCountBeforeReward;
            localPlayerInventory.Cards.TryGetValue(cardId, out cardCountBeforeReward);
            var metricsEvent = new CopernicusGameCurrencyEvent
            {
                Amount = 1,
                CurrentBalanceAfterEvent = cardCountBeforeReward + 1,
                Source = CopernicusGameCurrencySource.QuestComplete,
                Type = CopernicusGameCurrencyType.Card,
                SubType = cardId.ToString()
            };

            SendCopernicusGameCurrencyEventSignal.Dispatch(metricsEvent);
        }
    }
}
