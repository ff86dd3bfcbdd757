using System;
using System.Collections.Generic;
using System.Linq;
using BravoNor.Core.Data;
using BravoNor.Core.DeckEditor;
using System.IO;
using System.Net;
using System.Net.Sockets;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Decks;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.NetworkRequest;
using BravoNor.Progression;
using BravoNor.Utilities;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Game.Tests.Progression
{
    // The app context with every binding it makes, plus what it is to bind for these jobs (ProgressionAppBindings),
    // with the game server stand-in on a free loopback port. Its start signal runs the start-up steps these jobs rest
    // on: the main thread's action router, resources, identity, inventory, decks, the progression data, quests, toggles and the multiplayer address.
    internal sealed class ProgressionJobContext : BravoNor.Application.AppContext, IDisposable
    {
        internal class StartSignal : Signal { }

        private string Data;

        public GameServer.Server Server { get; private set; }

        private ProgressionJobContext(MonoBehaviour view) : base(view) { }

        public static ProgressionJobContext Create()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string assets = Host.AppStart.FindAssets();
            var server = new GameServer.Server(port, assets);
            server.Start();
            Environment.SetEnvironmentVariable(ServerEnvironment.SERVER_URL_VARIABLE, server.Url);
            EngineLoop.Reset();
            string data = Path.Combine(Path.GetTempPath(), "progression-" + Guid.NewGuid().ToString("N"));
            EngineLoop.Configure(assets, data);
            new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem));
            var view = new GameObject("ApplicationRoot").AddComponent<ContextView>();
            var context = new ProgressionJobContext(view) { Server = server, Data = data };
            view.context = context;
            context.RunUntil(() => context.Get<ProgressionUtility>().GetAllProgressionNodes().Count > 0);
            return context;
        }

        public T Get<T>()
        {
            return injectionBinder.GetInstance<T>();
        }

        public bool RunUntil(Func<bool> condition, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(1);
            }
            return condition();
        }

        // Gives the player a deck for a hero, four of each card the hero may play up to forty, with its cards; it becomes
        // the faction's recent deck.
        public string GiveDeck(string heroId)
        {
            HeroConfig hero = Get<HeroDataService>().GetHero(heroId);
            var cards = new List<CardData>();
            Get<CardDataProvider>().GetAllCards(cards);
            PlayerDeck deck = Get<PlayerDeckProvider>().CreateNewDeck(heroId);
            foreach (CardData card in cards.Where(card => DeckEditorUtils.IsCardAllowedInMainDeck(hero, card)))
            {
                for (int copy = 0; copy < 4 && deck.Cards.Count < 40; copy++)
                {
                    deck.Cards.Add(card.Id);
                    PlayerInventoryUtility.AddCardToInventory(card.Id, Get<PlayerInventoryHolder>().GetLocalPlayerInventory().Cards);
                }
            }
            Get<RecentDeckHelper>().SaveRecentDeck(hero.Faction, heroId, deck.Id);
            return deck.Id;
        }

        protected override Signal GetStartSignal()
        {
            return injectionBinder.GetInstance<StartSignal>();
        }

        protected override void mapBindings()
        {
            base.mapBindings();
            ApplyBinderIfMissing("BravoNor.Quests.QuestsBinder", "BravoNor.Quests.QuestProvider");
            ProgressionAppBindings.ApplyIfMissing(injectionBinder, commandBinder, mediationBinder);
            // Bound by no binder yet; the report names them for the app context.
            if (injectionBinder.GetBinding<GameConfigUtils>() == null)
            {
                injectionBinder.Bind<GameConfigUtils>().ToSingleton().CrossContext();
            }
            commandBinder.Bind<StartSignal>().InSequence()
                .To<InitializeMainThreadActionRouterCommand>()
                .To<AddUnityResourceLoaderInterpreterCommand>()
                .To<CopyLocalizedStringsCommand>()
                .To<InitializeLocalizedStringsCommand>()
                .To<UpdateIdentityCommand>()
                .To<LoadLocalPlayerInventoryCommand>()
                .To<LoadLocalDecksCommand>()
                .To<LoadProgressionDataCommand>()
                .To<LoadQuestSettingsCommand>()
                .To<BravoNor.Quests.LoadLocalQuestProgressCommand>()
                .To<InitializeFeatureTogglesCommand>()
                .To<InitFeatureUnlockUtilsCommand>()
                .To<BindMultiplayerConfigUrlsCommand>();
        }

        // An area binder the app context does not apply yet (while its area is still being finished).
        private void ApplyBinderIfMissing(string binderName, string boundTypeName)
        {
            Type binder = typeof(BravoNor.Application.AppContext).Assembly.GetType(binderName);
            Type bound = typeof(BravoNor.Application.AppContext).Assembly.GetType(boundTypeName);
            if (binder != null && bound != null && injectionBinder.GetBinding(bound, null) == null)
            {
                object instance = binder.GetMethod("GetInstance").Invoke(null, null);
                binder.GetMethod("Bind").Invoke(instance, new object[] { this });
            }
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            Server.Dispose();
            Environment.SetEnvironmentVariable(ServerEnvironment.SERVER_URL_VARIABLE, null);
            Directory.Delete(Data, true);
        }
    }
}
