/*
 * Opens the screen an ad asks for by matching the injected screen-type string against four known
 * values. It dispatches the quest, store (gems or packs tab) or PvP signal, and always notifies
 * the game-over flow afterwards.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.GameOver;
using BravoNor.PVP;
using BravoNor.Store;
using BravoNor.Engine;

namespace BravoNor.Draper
{
	public class ShowScreenFromDraperAdCommand: HeroesCommand
	{
		private const string SCREEN_TYPE_QUEST = "quests";
		private const string SCREEN_TYPE_GEMS = "store-gems";
		private const string SCREEN_TYPE_PACKS = "store-packs";
		private const string SCREEN_TYPE_PVP = "pvp";

		[Inject]
		public string ScreenType { private get; set; }

		[Inject]
		public ShowQuestScreenSignal ShowQuestScreenSignal { private get; set; }

		[Inject]
		public ShowStoreSignal ShowStoreSignal { private get; set; }

		[Inject]
		public ShowPVPSignal ShowPvpSignal { private get; set; }

		[Inject]
		public NotifyGameOverFlowCoordinatorExtraScreenShownSignal NotifyGameOverFlowCoordinatorExtraScreenShownSignal { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		public override void Execute()
		{
			// The comparison is exact and case-sensitive, so "Quests" would fall through to the
			// warning.
			if (SCREEN_TYPE_QUEST == ScreenType)
			{
				ShowQuestScreenSignal.Dispatch();
			}
			else if (SCREEN_TYPE_GEMS == ScreenType)
			{
				ShowStoreSignal.Dispatch(StoreTab.Gems);
			}
			else if (SCREEN_TYPE_PACKS == ScreenType)
			{
				ShowStoreSignal.Dispatch(StoreTab.Packs);
			}
			else if (SCREEN_TYPE_PVP == ScreenType)
			{
				ShowPvpSignal.Dispatch();
			}
			else
			{
				ChannelLogger.LogWarning("DRAPER", "Attempted to open unknown screen type: " + ScreenType);
			}

			// This also runs after the warning, so an unknown screen type still counts as an extra
			// screen shown.
			NotifyGameOverFlowCoordinatorExtraScreenShownSignal.Dispatch();
		}
	}
}
