/*
 * Loads and syncs available quests, refreshes, redeems and turns them in, and reports active
 * quests, rewards and request status through IsRefreshing, IsRequesting and RecentError. The
 * DebugCheat members queue or assign quests and change refresh timing, and the one that sets
 * minutes takes an error callback.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Identity;

namespace BravoNor.Quests
{
    public interface QuestProvider
    {
        void LoadAvailableQuestsAndSync(SyncRequest syncRequest);
        void RefreshQuest(string questId);
        void HaltScheduledRefresh();

        bool IsActive(string questId);

        List<string> GetActiveQuests();
        int GetDisplayedQuestsCount();

        QuestReward GetQuestReward(string questId);
        bool CanRefresh(string questId);
        bool RedeemQuest(string questId);
        bool TurnInPendingQuests();

        void DebugCheatQueueFeatureUnlockQuest(string questId);
        void DebugCheatAssignQuest(string questId);
        void DebugCheatSetNextAvailableMinutes(int minutesTillNext, System.Action<ServerErrorResponseDto> onErrorAction);
        void DebugCheatEnableRefresh();

        bool IsRefreshing { get; }
        bool IsRequesting { get; }
        
        bool RecentError { get; }
    }
}
