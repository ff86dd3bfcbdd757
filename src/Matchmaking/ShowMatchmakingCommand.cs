/*
 * Prepares and opens the matchmaking screen. It records the signed-in player's identity and
 * display name on the shared GameConfig and sets a fixed PvP progression node. It then configures
 * the injected screen with the matchmaking prefab, a name and PvP presence, and overlays it as a
 * blocking screen. The player data set here is what MatchmakingStartCommand later assigns to the
 * PvP model.
 */
using System;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Multiplayer.Identity;
using BravoNor.Progression;
using BravoNor.Social;
using BravoNor.Application;

namespace BravoNor.Matchmaking
{
    public class ShowMatchmakingCommand : HeroesCommand
    {
        public const String MATCHMAKING_PREFAB_PATH = "Prefabs/UI/Matchmaking";
        [Inject]
        public GameConfig GameConfig { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }
        [Inject]
        public AuthedIdentityProvider IdentityProvider { private get; set; }
        [Inject]
        public NimbleNexus NimbleNexus { private get; set; }

        public override void Execute()
        {   
            GameConfig.PlayerSelectionData.PlayerId = IdentityProvider.GetIdentity();
            GameConfig.PlayerSelectionData.PlayerName = NimbleNexus.GetDisplayName();

            GameConfig.ProgressionNode = new ProgressionNode("PvP_Progression", 112, "PVP_Node", 0, false);

            Screen.PrefabPaths.Add(MATCHMAKING_PREFAB_PATH);
            Screen.Name = "Matchmaking";
            Screen.ScreenConfig.Presence = HeroesPresenceKey.GamePvp;

            ScreenLoader.OverlayScreenBlocking(Screen);
        }
    }
}
