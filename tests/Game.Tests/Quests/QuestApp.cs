using System;
using BravoNor.Engine.Data;
using BravoNor.Common;
using BravoNor.Quests;
using BravoNor.SettingsScreen;
using BravoNor.Social;
using BravoNor.UI;
using UnityEngine;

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

        private static T Widget<T>(HudView hud) where T : Component
        {
            GameObject widget = new GameObject(typeof(T).Name, typeof(RectTransform));
            widget.transform.SetParent(hud.transform);
            return widget.AddComponent<T>();
        }
    }
}
