/*
 * Defines the signal that starts play of a chosen progression node, the command that handles it,
 * and a signal raised when the selected deck is invalid. The command retains itself and checks the
 * currently selected deck. If the deck is valid, it records it as a recent deck, writes the node's
 * hero and deck overrides into GameConfig, and lets the narrative manager show any pre-game story.
 * The narrative callback either skips hero select and starts the game or goes to normal hero
 * select, and only then releases the command. An invalid deck dispatches InvalidDeckSelectedSignal
 * and releases the command at once.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.HeroReward;
using BravoNor.HeroSelect;
using BravoNor.Multiplayer.Identity;
using BravoNor.Progression;
using strange.extensions.context.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.ProgressionScreen
{
    public class InvalidDeckSelectedSignal : Signal
    {
    }

    public class ShowWhatsAfterProgressionScreenSignal : Signal<ProgressionNode>
    {
    }

    public class ShowWhatsAfterProgressionScreenCommand : HeroesCommand
    {
        [Inject]
        public ProgressionNode SelectedNode { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public NodeSelectedForPlaySignal NodeSelectedForPlaySignal { private get; set; }

        [Inject]
        public NodeDataService NodeDataService { private get; set; }

        [Inject]
        public GameTypeSignalDecider SignalDecider { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public FinalizeDeckSignal FinalizeDeckSignal { private get; set; }

        [Inject]
        public ProgressionNarrativeScreenManager ProgressionNarrativeScreenManager { private get; set; }

        [Inject]
        public AuthedIdentityProvider IdentityProvider { private get; set; }

        [Inject]
        public SelectedDeckProvider DeckProvider { private get; set; }

        [Inject]
        public InvalidDeckSelectedSignal InvalidDeckSelectedSignal { private get; set; }

        [Inject]
        public RecentDeckHelper RecentDeckHelper { private get; set; }

        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        public override void Execute()
        {
            // Keeps the command alive while it waits on the narrative. Both paths end in Release,
            // the valid one only when the narrative callback runs.
            Retain();

            TryToPlaySelectedNodeWithSelectedDeck();
        }

        void TryToPlaySelectedNodeWithSelectedDeck()
        {
            // Validity is checked against the player's own deck, before any node default replaces
            // it.
            bool isValidDeck = DeckProvider.IsValidDeck(GameConfig.PlayerSelectionData.DeckId);
            if (isValidDeck)
            {
                PlayGame();
            }
            else
            {
                HandleInvalidDeckSelected();
            }
        }

        void PlayGame()
        {
            NodeConfig node = NodeDataService.GetNode(SelectedNode.NodeId);

            // The recent deck is saved before SetSelectionsOnGameConfig, so it records the
            // player's hero and deck rather than the node's overrides.
            SaveRecentDeck();
            SetSelectionsOnGameConfig(node);
            ShowNarrativeIfNeeded(node);
        }

        void HandleInvalidDeckSelected()
        {
            InvalidDeckSelectedSignal.Dispatch();
            Release();
        }

        void SaveRecentDeck()
        {
            FactionType faction = HeroDataService.GetHero(GameConfig.PlayerSelectionData.HeroId).Faction;
            RecentDeckHelper.SaveRecentDeck(faction, GameConfig.PlayerSelectionData.HeroId, GameConfig.PlayerSelectionData.DeckId);
        }

        void SetSelectionsOnGameConfig(NodeConfig node)
        {
            GameConfig.ProgressionNode = SelectedNode;
            GameConfig.PlayerSelectionData.PlayerId = IdentityProvider.GetIdentity();
            // A node in Default hero mode forces its own hero; otherwise the player's choice
            // stays. The deck is replaced only when the node names one.
            GameConfig.PlayerSelectionData.HeroId = node.PlayerConfig.HeroSelection == HeroSelectionMode.Default
                                                    ? node.PlayerConfig.HeroId
                                                    : GameConfig.PlayerSelectionData.HeroId;
            GameConfig.PlayerSelectionData.DeckId = !string.IsNullOrEmpty(node.PlayerConfig.DeckId)
                                                    ? node.PlayerConfig.DeckId
                                                    : GameConfig.PlayerSelectionData.DeckId;
            GameConfig.LocalPlayerIsAI = GameConfig.CheatPlayAsAI;
        }

        void ShowNarrativeIfNeeded(NodeConfig node)
        {
            ProgressionNode progressionNode = GameConfig.ProgressionNode;
            ProgressionNarrativeScreenManager.ShowPreGameNarrative(progressionNode, node, () => TransitionToHeroSelect(node));
        }

        void TransitionToHeroSelect(NodeConfig node)
        {
            // Skipping hero select needs both a node hero and a node deck. If either is missing,
            // it logs a warning and falls back to normal hero select.
            if (node.SkipHeroSelect)
            {
                if (string.IsNullOrEmpty(node.PlayerConfig.HeroId))
                {
                    Logger.LogWarning("PVE", string.Format("Node {0} wants to skip hero select, but no default hero.", node.PreGameConfig.Name));
                    NodeSelectedForPlaySignal.Dispatch();
                }
                else if (string.IsNullOrEmpty(node.PlayerConfig.DeckId))
                {
                    Logger.LogWarning("PVE", string.Format("Node {0} wants to skip hero select, but no default deck.", node.PreGameConfig.Name));
                    NodeSelectedForPlaySignal.Dispatch();
                }
                else
                {
                    // The deck is finalized before the game-type decider picks and dispatches the
                    // start signal.
                    FinalizeDeckSignal.Dispatch();
                    SignalDecider.Decide().Dispatch();
                }
            }
            else
            {
                NodeSelectedForPlaySignal.Dispatch();
            }

            Release();
        }
    }
}
