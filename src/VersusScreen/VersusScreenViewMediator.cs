/*
 * Subscribes to ShowVersusScreenSignal from OnRegister to OnRemove, so the screen is filled only
 * while this view is mediated. Each dispatch first writes the local player's side from GameConfig,
 * then the opponent's side. In a PvP match that side comes from PvpModel; otherwise it is built
 * from the current node's config. A PvP match also gets a profile badge filled with the current
 * rank data and attached under the local player's faction.
 */
using BravoNor.Common;
using BravoNor.Engine.Dtos;
using BravoNor.Game;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.VersusScreen
{
    /// <summary>
    /// Fills the versus screen from the match about to start, once it is shown for it: both sides'
    /// players and heroes and, in a PvP match, the local player's rank badge.
    /// </summary>
    public class VersusScreenViewMediator : Mediator
    {
        public const string PROFILE_PREFAB_PATH = "Prefabs/UI/PvpProfile";

        [Inject]
        public VersusScreenView View { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public PvpRankViewDataProvider PvpRankViewDataProvider { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public CurrentNodeConfigGrabber CurrentNodeConfigGrabber { private get; set; }

        [Inject]
        public ShowVersusScreenSignal ShowVersusScreenSignal { private get; set; }

        public override void OnRegister()
        {
            ShowVersusScreenSignal.AddListener(HandleShowVersusScreen);
        }

        /// <summary>
        /// Removing the listener here keeps later dispatches from writing to a view that is being
        /// torn down.
        /// </summary>
        public override void OnRemove()
        {
            ShowVersusScreenSignal.RemoveListener(HandleShowVersusScreen);
        }

        private void HandleShowVersusScreen()
        {
            ShowSide(GameConfig.PlayerSelectionData);
            // The opponent is known from matchmaking or the current node; the game context copies it to GameConfig only later.
            ShowSide(MatchType.IsPvp() ? PvpModel.OpponentSelectionData : InitializeOpponentDataCommand.CreateAiSelectionData(CurrentNodeConfigGrabber));
            if (MatchType.IsPvp())
            {
                GameObject badge = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(PROFILE_PREFAB_PATH);
                // If the prefab cannot be instantiated, the badge is skipped quietly and the rest
                // of the screen stays filled.
                if (badge != null)
                {
                    badge.GetComponent<PvpProfileView>().SetData(PvpRankViewDataProvider.GetCurrentProfileData());
                    View.SetAttachedProfileIcon(GameConfig.PlayerSelectionData.Faction, badge);
                }
            }
        }

        private void ShowSide(PlayerSelectionData side)
        {
            // A null side leaves that faction's texts as the view already had them.
            if (side == null)
            {
                return;
            }
            // Faction picks which half of the screen receives the texts, and a null name shows as
            // empty text.
            View.SetPlayerName(side.Faction, side.PlayerName ?? string.Empty);
            // With no hero id, no localization lookup is made and the hero name is left blank.
            View.SetHeroName(side.Faction, string.IsNullOrEmpty(side.HeroId) ? string.Empty : LocalizationMapper.TranslateString(HeroTextConstants.GetNameLocKey(side.HeroId)));
        }
    }
}
