/*
 * A do-nothing QuestProvider. Every query reports false, zero, an empty list or a new empty
 * QuestReward, and every action or debug cheat returns without effect. Code that uses it, such as
 * PlayCardsQuestEventRecordProcessor, sees no active quests and so records no progress.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Quests
{
    public class NullQuestProvider : QuestProvider
    {
        public bool IsRefreshing
        {
            get
            {
                return false;
            }
        }

        public bool IsRequesting
        {
            get
            {
                return false;
            }
        }

        public bool RecentError
        {
            get
            {
                return false;
            }
        }

        public void LoadAvailableQuestsAndSync(SyncRequest syncRequest)
        {
        }

        public void RefreshQuest(string questId)
        {
        }

        public void HaltScheduledRefresh()
        {
        }

        public bool IsActive(string questId)
        {
            return false;
        }

        public List<string> GetActiveQuests()
        {
            // Returns a fresh empty list on each call, so callers never share one instance.
            return new List<string>();
        }

        public QuestReward GetQuestReward(string questId)
        {
            return new QuestReward();
        }

        public bool CanRefresh(string questId)
        {
            return false;
        }

        public bool RedeemQuest(string questId)
        {
            return false;
        }

        public bool TurnInPendingQuests()
        {
            return false;
        }

        public void DebugCheatQueueFeatureUnlockQuest(string questId)
        {
        }

        public void CheckForServerUpdate()
        {
        }

        public int GetDisplayedQuestsCount()
        {
            return 0;
        }

        public void DebugCheatAssignQuest(string questId)
        {
        }

        public void DebugCheatSetNextAvailableMinutes(int minutesTillNext, Action<Engine.Dtos.ServerErrorResponseDto> onErrorResponse)
        {
        }

        public void DebugCheatEnableRefresh()
        {
        }
    }
}
