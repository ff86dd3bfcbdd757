namespace BravoNor.Quests;

using BravoNor.UI;

/// <summary>
/// Sequencer bound to panel holders, used to trigger the staggered rollup enter animations.
/// </summary>
public class QuestRollupEnterAnimationSequencer : ActionSequencingBehaviour<QuestRollupPanelHolderView>
{
}
