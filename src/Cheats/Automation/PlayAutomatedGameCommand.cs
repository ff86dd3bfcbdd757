using BravoNor.Application;
using BravoNor.AutomationServer;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Progression;
using BravoNor.ProgressionScreen;

namespace BravoNor.Cheats.Automation
{
	/// <summary>
	/// Plays the requested PvE node with the AI playing for the player. The node must be one of
	/// the requested progression's nodes; otherwise nothing starts.
	/// </summary>
	public class PlayAutomatedGameCommand : HeroesCommand
	{
		[Inject]
		public AutomationStartGameRequest Request { private get; set; }

		[Inject]
		public ProgressionUtility ProgressionUtility { private get; set; }

		[Inject]
		public GameConfig GameConfig { private get; set; }

		[Inject]
		public ShowWhatsAfterProgressionScreenSignal ShowWhatsAfterProgressionScreenSignal { private get; set; }

		[Inject]
		public NodeSelectedForPlaySignal NodeSelectedForPlaySignal { private get; set; }

		[Inject]
		public NodeDataService NodeDataService { private get; set; }

		[Inject]
		public SelectedDeckProvider SelectedDeckProvider { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		public override void Execute()
		{
			ProgressionNode node = ProgressionUtility.GetProgressionNodesForProgressionName(Request.ProgressionId)
				.Find(n => n.NodeId == Request.NodeId);
			if (node == null)
			{
				Logger.LogError(LogChannels.PVE, string.Format("No node {0} in progression {1} for the automated game.", Request.NodeId, Request.ProgressionId));
				return;
			}

			GameConfig.CheatPlayAsAI = true;
			if (Request.SkipHeroSelectScreen)
			{
				// The deck hero select would offer: the faction's most recent valid one.
				SelectedDeckProvider.SelectMostRecentValidDeck(GameConfig.PlayerSelectionData, NodeDataService.GetNode(node.NodeId).PlayerConfig.Parameters.Faction);
				ShowWhatsAfterProgressionScreenSignal.Dispatch(node);
			}
			else
			{
				GameConfig.ProgressionNode = node;
				NodeSelectedForPlaySignal.Dispatch();
			}
		}
	}
}
