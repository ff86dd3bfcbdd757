/*
 * Mediates the new-deck hero selection screen. On registration it marks each hero of the view's
 * faction as locked or unlocked in the panel, and then listens for icon and dismiss taps. Tapping
 * an unlocked hero creates a deck for that hero, closes this screen and opens the deck editor on
 * the new deck's id. Dismissing only pops the screen.
 */
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.DeckEditor;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.HeroSelect;
using strange.extensions.mediation.impl;

namespace BravoNor.UI
{
    public class SelectHeroForNewDeckScreenViewMediator : Mediator
    {
        [Inject] public SelectHeroForNewDeckScreenView View { private get; set; }
        [Inject] public ShowDeckEditorForPlayerDeckSignal ShowDeckEditorForPlayerDeckSignal { private get; set; }
        [Inject] public UnlockedHeroesSelector UnlockedHeroesSelector { private get; set; }
        [Inject] public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public HeroDataService HeroDataService { private get; set; }

        public override void OnRegister()
        {
            // The view's Faction must already be set, as the loadable screen does when it
            // instantiates the prefab, before this runs.
            ConfigureHeroSelectionPanelForFaction(View.Faction);
            View.DeckHeaderHeroSelectionPanelView.OnHeroIconTapped.AddListener(HandleHeroIconTapped);
            View.OnDismissTapped.AddListener(HandleDismissTapped);
        }

        private void HandleDismissTapped()
        {
            ScreenLoader.PopScreen();
        }

        private void HandleHeroIconTapped(string heroId)
        {
            // The unlocked list is fetched again on each tap, so it reflects the current unlock
            // state and not the state when the panel was built.
            var unlockedHeroes = UnlockedHeroesSelector.GetUnlockedHeroes(View.Faction);
            if (unlockedHeroes.Contains(heroId))
            {
                HandleUnlockedHeroTapped(heroId);
            }
            else
            {
                HandleLockedHeroTapped(heroId);
            }
        }

        private void HandleLockedHeroTapped(string heroId)
        {
        }

        private void HandleUnlockedHeroTapped(string heroId)
        {
            // Input is turned off before the deck is created, so repeated taps during the
            // transition cannot create more decks.
            View.DeckHeaderHeroSelectionPanelView.DisableUserInteraction();
            var newDeck = PlayerDeckProvider.CreateNewDeck(heroId);
            // The overlay is popped before the editor is signalled, and the editor receives only
            // the new deck's id.
            ScreenLoader.PopScreen();
            ShowDeckEditorForPlayerDeckSignal.Dispatch(newDeck.Id);
        }

        public void ConfigureHeroSelectionPanelForFaction(FactionType faction)
        {
            var unlockedHeroes = UnlockedHeroesSelector.GetUnlockedHeroes(faction);
            View.DeckHeaderHeroSelectionPanelView.ConfigureViewForFaction(faction);

            var allHeroes = HeroDataService.GetAllHeroIds();
            // Every hero id is visited, but only heroes whose faction matches get an icon state;
            // the others are skipped.
            for (var i = 0; i < allHeroes.Count; i++)
            {
                var heroId = allHeroes[i];
                var heroConfig = HeroDataService.GetHero(heroId);
                if (heroConfig.Faction == faction)
                {
                    View.DeckHeaderHeroSelectionPanelView.SetIconState(heroId,
                        unlockedHeroes.Contains(heroId)
                            ? DeckHeaderHeroSelectionPanelView.HeroIconState.Unlocked
                            : DeckHeaderHeroSelectionPanelView.HeroIconState.Locked, true);
                }
            }
        }
        
    }
}
