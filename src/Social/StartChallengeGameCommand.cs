/*
 * Gets the player's deck ready and then opens the challenge holding screen. It selects the most
 * recent valid deck for the locally saved PvP faction and dispatches the finalize signal. It then
 * replaces the current screen with the holding tank, passing the challenge state as context.
 */
using AntFarm;
using BravoNor.Common;
using BravoNor.Decks;
using BravoNor.Game;
using BravoNor.HeroSelect;
using BravoNor.LocalDataStore;
using strange.extensions.command.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Opens the holding screen that starts matchmaking for the friend challenge, playing the
    /// faction and deck saved by the challenge menu.
    /// </summary>
    public class StartChallengeGameCommand : Command
    {
        [Inject]
        public ChallengeState ChallengeState { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreenWithContext Screen { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public SelectedDeckProvider SelectedDeckProvider { private get; set; }

        [Inject]
        public FinalizeDeckSignal FinalizeDeckSignal { private get; set; }

        public override void Execute()
        {
            // Deck selection and the finalize dispatch both happen before the screen load starts.
            SelectedDeckProvider.SelectMostRecentValidDeck(GameConfig.PlayerSelectionData, LocalDataProvider.GetLocalData().PvpFaction);
            FinalizeDeckSignal.Dispatch();
            Screen.Name = "ChallengeHoldingTank";
            Screen.PrefabPaths.Add("Social/Prefabs/ChallengeHoldingTank");
            Screen.Context = new ChallengeHoldingTankConfig { ChallengeState = ChallengeState };
            // The Busy presence here is the kind of value SetPresenceFromLoadedScreenCommand reads
            // from a loaded screen's config.
            Screen.ScreenConfig = new ScreenConfig { Presence = HeroesPresenceKey.Busy };
            // Replace rather than overlay, so the holding tank takes the current screen's place
            // instead of stacking on it.
            ScreenLoader.ReplaceScreenAsync(Screen);
        }
    }
}
