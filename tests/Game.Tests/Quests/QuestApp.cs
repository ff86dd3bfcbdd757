using System.Collections.Generic;
using System;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Progression;
using BravoNor.Quests;
using BravoNor.SettingsScreen;
using BravoNor.Social;
using BravoNor.UI;
using strange.extensions.context.impl;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Game.Tests.Quests
{
    // The app as the host starts it for a returning player who has finished the competitive onboarding, so its
    // start-up sync loads the quests.
    internal static class QuestApp
    {
        public static AppHost Start(Action firstScene = null)
        {
            AppHost app = AppHost.StartReturningPlayer(firstScene, true, UserTag.Competitve_Onboarding_Complete);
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

        // The first scene's top HUD, whose counters the rewards fly to (its art is not written: blank widgets, the settings button's image).
        public static void TopHud()
        {
            HudView hud = new GameObject("TopHud", typeof(RectTransform)).AddComponent<HudView>();
            hud.GemCounterView = Widget<GemCounterView>(hud);
            hud.SilverCounterView = Widget<SilverCounterView>(hud);
            hud.QuestButtonView = Widget<QuestButtonView>(hud);
            hud.SettingsButton = Widget<ShowSettingsButtonView>(hud);
            hud.SettingsButton.gameObject.AddComponent<UnityEngine.UI.Image>();
            hud.ChatIconView = Widget<ChatHudIconView>(hud);
            hud.ChatIconView.IncomingMessageHolderRoot = new GameObject("IncomingMessages");
        }

        private static T Widget<T>(HudView hud) where T : UnityEngine.Component
        {
            GameObject widget = new GameObject(typeof(T).Name, typeof(RectTransform));
            widget.transform.SetParent(hud.transform);
            return widget.AddComponent<T>();
        }
    }
}
