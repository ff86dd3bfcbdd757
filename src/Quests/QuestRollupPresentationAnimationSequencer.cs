namespace BravoNor.Quests;

using BravoNor.UI;

/// <summary>
/// Sequencer bound to presentation states, used to start each panel's progress animation in turn.
/// </summary>
public class QuestRollupPresentationAnimationSequencer : ActionSequencingBehaviour<QuestRollupQuestPresentationState>
{
}
