using System.Collections.Generic;
using System.Linq;
using BravoNor.Core.Data;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Game;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.PVP;
using BravoNor.ProgressionScreen;
using BravoNor.Utilities;
using UnityEngine;
using Xunit;

namespace Game.Tests.Progression
{
    // What the progression tests do for the player or the match: a deck built without the deck editor, the PvP screen opened,
    // a match ended.
    internal static class ProgressionPlayer
    {
        // Gives the player a deck for a hero, four of each card the hero may play up to forty, with its cards (granted as the
        // game grants cards, so the server keeps them); it becomes the faction's recent deck.
        public static string GiveDeck(this AppHost app, string heroId)
        {
            HeroConfig hero = app.Get<HeroDataService>().GetHero(heroId);
            var cards = new List<CardData>();
            app.Get<CardDataProvider>().GetAllCards(cards);
            PlayerDeck deck = app.Get<PlayerDeckProvider>().CreateNewDeck(heroId);
            var granted = new Dictionary<int, int>();
            foreach (CardData card in cards.Where(card => DeckEditorUtils.IsCardAllowedInMainDeck(hero, card)))
            {
                for (int copy = 0; copy < 4 && deck.Cards.Count < 40; copy++)
                {
                    deck.Cards.Add(card.Id);
                    granted[card.Id] = copy + 1;
                }
            }
            app.Get<AddCardsToLocalPlayerInventorySignal>().Dispatch(granted);
            app.Get<RecentDeckHelper>().SaveRecentDeck(hero.Faction, heroId, deck.Id);
            return deck.Id;
        }

        // As the landing screen's PvP button does; a player without a persona name picks one first, as the social module asks.
        // Answers the PvP screen once its parts are set up.
        public static PvpModeSelectView OpenPvpScreen(this AppHost app)
        {
            app.Get<ShowPVPSignal>().Dispatch();
            AntFarm.NameEntryView nameEntry = null;
            PvpModeSelectView view = null;
            app.RunUntil(() => (nameEntry = Object.FindObjectOfType<AntFarm.NameEntryView>()) != null || Object.FindObjectOfType<PvpModeSelectView>() != null);
            nameEntry?.SubmitName("Sunflower");
            app.RunUntil(() => (view = Object.FindObjectOfType<PvpModeSelectView>()) != null && view.FactionSelect.PlantWidget.DeckWidget != null);
            return view;
        }

        // Play on the plant campaign's map, with a deck; answers the silver held when the battle starts.
        public static int StartFirstBattle(this AppHost app)
        {
            app.GiveDeck("Penelopea");
            app.Get<ShowProgressionScreenSignal>().Dispatch(FactionType.Plants);
            Assert.True(app.RunUntil(() => GameObject.Find("Campaign_Plant_001_1") != null));
            // As the Play button's art does.
            Object.FindObjectOfType<ProgressionScreenView>().HandlePlayPressed();
            Assert.True(app.RunUntil(() => Object.FindObjectOfType<GameContextView>() != null));
            return app.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().GetAvailableSilver();
        }

        // Ends the match being played, as its game over record does.
        public static void EndMatch(this AppHost app, bool won)
        {
            ((GameContext)Object.FindObjectOfType<GameContextView>().context).injectionBinder.GetInstance<GameOverSignal>().Dispatch(won);
        }
    }
}
