/*
 * Builds the engine match for two players. It loads the battle node, adds the player and then the
 * opponent through AddPlayer, and checks that the engine has a hero on each side. AddPlayer
 * resolves the hero, deck and faction, falling back to the node's values, and GetDeck turns the
 * deck into card definitions. Any exception during set-up is logged and reported through
 * OnFailure, and OnSuccess fires only after the try block completes.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Game;

namespace BravoNor.Core.Services
{
    /// <summary>
    /// Sets up a match in the rules engine from both sides' selections and the battle node: each
    /// side's hero and deck (a selection without one takes the node's; the selection is then given
    /// the hero and faction played). Answers through OnSuccess
    /// with the hero entity of each player, or OnFailure when the match cannot be set up.
    /// </summary>
    public class GameInitializerService
    {
        public event Action<GameInitializationData> OnSuccess;
        public event Action OnFailure;

        [Inject]
        public GameEngine Engine { private get; set; }

        [Inject]
        public NodeDataService NodeDataService { private get; set; }

        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        [Inject]
        public ConfigurableDeckDataService ConfigurableDeckDataService { private get; set; }

        [Inject]
        public DeckDataService DeckDataService { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        public void InitializeGame(PlayerSelectionData player, PlayerSelectionData opponent, string nodeId)
        {
            GameInitializationData data;
            // Everything up to the side check runs inside the try, so a missing node, hero, deck
            // or card ends in OnFailure rather than escaping.
            try
            {
                NodeConfig node = NodeDataService.GetNode(nodeId);
                data = new GameInitializationData();
                data.PlayerIds.Add(AddPlayer(player, node.PlayerConfig));
                data.PlayerIds.Add(AddPlayer(opponent, node.OpponentConfig));
                // Here true asks for the Plants hero and false for the Zombies one, matching the
                // flag AddPlayer passes; a null for either side fails set-up.
                if (Engine.GetPlayer(true) == null || Engine.GetPlayer(false) == null)
                {
                    throw new InvalidOperationException("Both sides play " + node.PlayerConfig.Parameters.Faction);
                }
            }
            catch (Exception exception)
            {
                Logger.LogError("GAME", "The match could not be set up: " + exception.Message);
                if (OnFailure != null)
                {
                    OnFailure();
                }
                return;
            }
            // This is invoked outside the try, so an exception thrown by a subscriber reaches the
            // caller instead of turning into OnFailure.
            if (OnSuccess != null)
            {
                OnSuccess(data);
            }
        }

        private PlayerIdData AddPlayer(PlayerSelectionData selection, NodePlayerConfig nodePlayer)
        {
            // A null or empty selection value falls back to the node's value.
            string heroId = string.IsNullOrEmpty(selection.HeroId) ? nodePlayer.HeroId : selection.HeroId;
            string deckId = string.IsNullOrEmpty(selection.DeckId) ? nodePlayer.DeckId : selection.DeckId;
            // The faction comes from the hero data when a hero id is known, and otherwise from the
            // node's parameters; an unknown hero id throws MissingHeroDataException here.
            FactionType faction = string.IsNullOrEmpty(heroId) ? nodePlayer.Parameters.Faction : HeroDataService.GetHero(heroId).Faction;
            // Plants maps to true; any other faction is added as the non-Plants side.
            Entity hero = Engine.AddPlayer(selection.PlayerId, faction == FactionType.Plants, GetDeck(deckId));
            // The selection records what is played, for the screens after the match.
            selection.HeroId = heroId;
            selection.Faction = faction;
            // Pairs the caller's player id with the id of the hero entity the engine returned.
            return new PlayerIdData { PlayerId = selection.PlayerId, EntityId = hero.Id };
        }

        private List<CardDefinition> GetDeck(string deckId)
        {
            DeckData deck;
            // The configured decks are tried first, so a deck set through
            // ConfigurableDeckDataService overrides a built-in deck with the same id.
            try
            {
                deck = ConfigurableDeckDataService.GetDeck(deckId);
            }
            catch (MissingDeckException)
            {
                // If the id is unknown to both services, this call throws MissingDeckException,
                // which InitializeGame catches.
                deck = DeckDataService.GetDeck(deckId);
            }
            var definitions = new List<CardDefinition>();
            // Each entry gives one definition, so repeated ids become separate copies;
            // SuperpowerOverrideCardIds is not read here.
            foreach (int cardId in deck.MainDeckCardIds)
            {
                CardData card = CardDataProvider.GetCardData(cardId);
                // Uses the card's display stats; SubTypes is copied into a new list, so the
                // definition does not share the card data's list.
                definitions.Add(new CardDefinition
                {
                    Guid = card.Id,
                    SunCost = card.DisplaySunCost,
                    Attack = card.DisplayAttack,
                    Health = card.DisplayHealth,
                    IsFighter = card.IsFighter,
                    Subtypes = new List<int>(card.SubTypes)
                });
            }
            return definitions;
        }
    }
}
