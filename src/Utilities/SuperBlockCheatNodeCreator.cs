/*
 * Builds three clickable debug nodes that replace both players' super block tables. One uses a
 * single entry with 100 as the second argument, one uses 0, and one restores the tables from the
 * current node config. The caller must inject this object, and the click handlers look players up
 * when clicked, not when the nodes are built.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Game;

namespace BravoNor.Utilities
{
	public class SuperBlockCheatNodeCreator
	{
		[Inject]
		public GameModel GameModel { private get; set; }

		[Inject]
		public EntityModel EntityModel { private get; set; }

		[Inject]
		public CurrentNodeConfigGrabber NodeGrabber { private get; set; }

		public DebugEntryNode CreateAlwaysBlockCheatEntry()
		{
			var result = new NotifierDebugEntryNode();
			result.Clicked.AddListener(
				() => {
					SetSuperBlockRates(GameModel.LocalPlayerId, 100);
					SetSuperBlockRates(GameModel.OpponentPlayerId, 100);
				}
			);
			return result;
		}

		public DebugEntryNode CreateDisableBlockCheatEntry()
		{
			var result = new NotifierDebugEntryNode();
			result.Clicked.AddListener(
				() => {
					SetSuperBlockRates(GameModel.LocalPlayerId, 0);
					SetSuperBlockRates(GameModel.OpponentPlayerId, 0);
				}
			);
			return result;
		}

		public DebugEntryNode CreateResetBlockCheatEntry()
		{
			var result = new NotifierDebugEntryNode();
			result.Clicked.AddListener(ResetSuperBlockRates);
			return result;
		}

		private void SetSuperBlockRates(int playerId, int chargeAmount)
		{
			// -1 means there is no player in that slot, so it is skipped.
			if (playerId == -1)
			{
				return;
			}
			Entity player = EntityModel.GetEntityById(playerId);
			SuperBlockTable table = new SuperBlockTable();
			// The new table holds just this one entry and replaces the player's whole table.
			table.AddEntry(100, chargeAmount);
			player.GetComponent<SuperBlocker>().SuperBlockTable = table;
		}

		private void ResetSuperBlockRates()
		{
			// Unlike SetSuperBlockRates, this path has no -1 check; both players are looked up
			// every time.
			NodeConfig nodeConfig = NodeGrabber.GrabCurrentConfig();
			Entity localPlayer = EntityModel.GetEntityById(GameModel.LocalPlayerId);
			Entity opponent = EntityModel.GetEntityById(GameModel.OpponentPlayerId);
			localPlayer.GetComponent<SuperBlocker>().SuperBlockTable = nodeConfig.PlayerConfig.Parameters.SuperBlockTable;
			opponent.GetComponent<SuperBlocker>().SuperBlockTable = nodeConfig.OpponentConfig.Parameters.SuperBlockTable;
		}
	}
}
