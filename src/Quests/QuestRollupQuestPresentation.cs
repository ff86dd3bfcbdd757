/*
 * Serializable description of one quest for the rollup: its kind, id, panel data, hero panel data
 * and progress before and after.
 */
namespace BravoNor.Quests;

using System;
using BravoNor.Quests.HeroQuest;

[Serializable]
public class QuestRollupQuestPresentation
{
	public QuestRollupQuestPresentationType Type;

	public string QuestId;

	public QuestPanelView.DataArgs PanelData;

	public HeroQuestPanelView.PanelDataArgs HeroPanelData;

	public int InitialProgress;

	public int FinalProgress;
}
