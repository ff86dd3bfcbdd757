using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Progression;
using BravoNor.Quests;
using strange.extensions.context.impl;
using UnityEngine;

namespace Game.Tests.Quests
{
    // The app as the host starts it for a returning player who has finished the competitive onboarding, so its
    // start-up sync loads the quests.
    internal static class QuestApp
    {
        public static AppHost Start()
        {
            AppHost app = AppHost.StartReturningPlayer(true, UserTag.Competitve_Onboarding_Complete);
            QuestProvider quests = app.Get<QuestProvider>();
            app.RunUntil(() => quests.GetActiveQuests().Exists(id => !id.StartsWith("F_")));
            return app;
        }

        // A campaign node's match with the hero and a deck of these cards, the AI playing the player's side (as the
        // debug option to play as the AI does); answers the match's engine once its board is up.
        public static GameEngine StartMatchAsAi(this AppHost app, string heroId, ProgressionNode node, IEnumerable<int> cards)
        {
            var config = app.Get<GameConfig>();
            config.PlayerSelectionData.HeroId = heroId;
            config.PlayerSelectionData.DeckId = "QuestDeck";
            config.LocalPlayerIsAI = true;
            config.ProgressionNode = node;
            var deck = new DeckData { DeckName = "QuestDeck" };
            deck.MainDeckCardIds.AddRange(cards);
            app.Get<ConfigurableDeckDataService>().SetDeck("QuestDeck", deck);
            app.Get<ShowVersusScreenSignal>().Dispatch();
            GameView board = null;
            app.RunUntil(() => (board = Object.FindObjectOfType<GameView>()) != null);
            return ((MVCSContext)board.GetComponentInParent<GameContextView>().context).injectionBinder.GetInstance<GameEngine>();
        }
    }
}
