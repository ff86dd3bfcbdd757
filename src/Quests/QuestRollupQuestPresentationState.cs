/*
 * Runtime state linking a presentation to its panel, its progress controller and its slot index
 * (-1 when parked).
 */
namespace BravoNor.Quests;

public class QuestRollupQuestPresentationState
{
	public QuestRollupQuestPresentation Presentation;

	public QuestPanelProgressAndRewardPresentationController ProgressionController;

	public QuestPanelView PanelView;

	public int ViewPanelIndex;
}
