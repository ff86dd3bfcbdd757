/*
 * Screen view exposing the rollup screen view, quest panel prefab and panel config to its context.
 */
namespace BravoNor.Quests;

using BravoNor.Common;
using UnityEngine;

public class QuestRollupScreenStrangeView : ScreenView<QuestRollupScreenContext>
{
	public QuestRollupScreenView View;

	public GameObject QuestPanelPrefab;

	public QuestPanelConfig QuestPanelConfig;
}
