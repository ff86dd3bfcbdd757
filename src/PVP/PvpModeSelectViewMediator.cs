/*
 * Setup waits for the view's ReadySignal, which fires in Start, because the deck widgets, the rank
 * data and the faction listener need every part of the view awake. The mediator keeps no state of
 * its own: the mode lives in PvpModel and the chosen deck in GameConfig.PlayerSelectionData.
 * CanPlay is recomputed after each change to either one.
 */
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.HeroSelect;
using BravoNor.Multiplayer.Networking;
using BravoNor.UI;
using strange.extensions.mediation.impl;

namespace BravoNor.PVP
{
    /// <summary>
    /// Choosing a mode and a faction sets up the PvP match: the faction plays its most recent
    /// valid deck. Play is possible with a mode and a valid deck and starts matchmaking; the rank
    /// badge shows the player's standing.
    /// </summary>
    public class PvpModeSelectViewMediator : Mediator
    {
        [Inject]
        public PvpModeSelectView View { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public SelectedDeckProvider SelectedDeckProvider { private get; set; }

        [Inject]
        public PvpSelectionPersister PvpSelectionPersister { private get; set; }

        [Inject]
        public DeckWidgetFactory DeckWidgetFactory { private get; set; }

        [Inject]
        public DeckWidgetConfigurator DeckWidgetConfigurator { private get; set; }

        [Inject]
        public PvpRankViewDataProvider PvpRankViewDataProvider { private get; set; }

        [Inject]
        public FinalizeDeckSignal FinalizeDeckSignal { private get; set; }

        [Inject]
        public ShowMatchMakingSignal ShowMatchMakingSignal { private get; set; }

        public override void OnRegister()
        {
            View.ReadySignal.AddListener(HandleViewReady);
            View.ModeChosenSignal.AddListener(HandleModeChosen);
            View.PlaySignal.AddListener(HandlePlay);
        }

        public override void OnRemove()
        {
            View.ReadySignal.RemoveListener(HandleViewReady);
            View.ModeChosenSignal.RemoveListener(HandleModeChosen);
            // This listener is added in HandleViewReady rather than in OnRegister.
            View.FactionSelect.FactionChosenSignal.RemoveListener(HandleFactionChosen);
            View.PlaySignal.RemoveListener(HandlePlay);
        }

        private void HandleViewReady()
        {
            // The widgets must exist before ShowDeck fills them.
            View.FactionSelect.SetDeckWidgets(DeckWidgetFactory);
            ShowDeck(FactionType.Plants);
            ShowDeck(FactionType.Zombies);
            View.Profile.SetProfileViewData(PvpRankViewDataProvider.GetCurrentProfileData());
            // The model's mode on entry sets the starting state; if it is PvpMode.None, Play stays
            // disabled until a mode is chosen.
            View.SetMode(PvpModel.Mode);
            View.FactionSelect.FactionChosenSignal.AddListener(HandleFactionChosen);
            UpdatePlayEnabled();
        }

        private void ShowDeck(FactionType faction)
        {
            // With no valid deck for the faction, the widget receives a null id.
            PlayerDeck deck = SelectedDeckProvider.GetMostRecentValidDeck(faction);
            string deckId = deck == null ? null : deck.Id;
            if (faction == FactionType.Plants)
            {
                View.FactionSelect.SetPlantDeck(DeckWidgetConfigurator, deckId);
            }
            else
            {
                View.FactionSelect.SetZombieDeck(DeckWidgetConfigurator, deckId);
            }
        }

        private void HandleModeChosen(PvpMode mode)
        {
            PvpModel.Mode = mode;
            View.SetMode(mode);
            UpdatePlayEnabled();
        }

        private void HandleFactionChosen(FactionType faction)
        {
            // Writes the faction's most recent valid deck into the shared selection data that
            // CanPlay reads, then stores the faction name.
            SelectedDeckProvider.SelectMostRecentValidDeck(GameConfig.PlayerSelectionData, faction);
            PvpSelectionPersister.PersistFaction(faction.ToString());
            UpdatePlayEnabled();
        }

        private bool CanPlay()
        {
            // Example: with Mode Ranked and a DeckId that fails IsValidDeck, this returns false
            // and Play stays off.
            return PvpModel.Mode != PvpMode.None && SelectedDeckProvider.IsValidDeck(GameConfig.PlayerSelectionData.DeckId);
        }

        private void UpdatePlayEnabled()
        {
            View.SetPlayEnabled(CanPlay());
        }

        private void HandlePlay()
        {
            // Checks the press itself as well as the button's interactable state.
            if (!CanPlay())
            {
                return;
            }
            // Unhooked before the dispatches, so a repeated click cannot finalize the deck or show
            // matchmaking a second time.
            View.PlaySignal.RemoveListener(HandlePlay);
            View.FactionSelect.Play();
            FinalizeDeckSignal.Dispatch();
            ShowMatchMakingSignal.Dispatch();
        }
    }
}
