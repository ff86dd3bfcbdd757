namespace BravoNor.Quests;

using BravoNor.UI;

/// <summary>
/// Sequencer bound to slot assignments, used for the staggered new-quest swap animations.
/// </summary>
public class QuestRollupNewQuestEnterAnimationSequencer : ActionSequencingBehaviour<QuestRollupPresentationController.NewQuestRollin>
{
}
