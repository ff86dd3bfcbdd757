/*
 * Declares the quest system's Strange signal types. Each one is an empty subclass whose type
 * parameters fix the payload its listeners receive. HeroQuestInfo is the payload carried by the
 * debug hero-quest grant signal.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;
using strange.extensions.signal.impl;
using BravoNor.Identity;

namespace BravoNor.Quests
{
    public class CheckQuestCompletionSignal : Signal<string, bool> { }

    public class RecordQuestProgressSignal : Signal<QuestEventConfig, int> { }

    public class DoGameOverQuestRollupFlowSignal : Signal { }

    public class QuestCompletedSignal : Signal<string, bool> { }

    public class QuestProgressedSignal : Signal<string, bool> { }

    /// <summary>
    /// Carries the new quest's id. Both quest mediators listen to this signal while they are
    /// registered.
    /// </summary>
    public class NewQuestAvailableSignal : Signal<string> { }

    public class TurnInPendingQuestsSignal : Signal { }

    public class SyncActiveQuestsSignal : Signal<SyncRequest> { }

    public class SyncQuestProgressSignal : Signal<SyncRequest> { }

    public class DebugResetQuestsSignal : Signal { }

    public class DebugResetHeroQuestsSignal : Signal { }

    /// <summary>
    /// Pairs a hero id with the quest to grant for that hero.
    /// </summary>
    public struct HeroQuestInfo
    {
        public string HeroId { get; set; }
        public string QuestId { get; set; }
    }

    public class DebugGrantHeroQuestSignal : Signal<HeroQuestInfo> { }

    public class DebugSetQuestLinearProgressionSignal : Signal<int> { }

    public class CheatCompleteQuestSignal : Signal<string> { }

    public class QuestAvailabilityUpdatedSignal : Signal { }

    public class GetQuestsCompleteSignal : Signal { }
}
