using AntFarm;
using BravoNor.Common;
using strange.extensions.command.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Opens the holding screen that starts matchmaking for the friend challenge.
    /// </summary>
    public class StartChallengeGameCommand : Command
    {
        [Inject]
        public ChallengeState ChallengeState { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreenWithContext Screen { private get; set; }

        public override void Execute()
        {
            Screen.Name = "ChallengeHoldingTank";
            Screen.PrefabPaths.Add("Social/Prefabs/ChallengeHoldingTank");
            Screen.Context = new ChallengeHoldingTankConfig { ChallengeState = ChallengeState };
            Screen.ScreenConfig = new ScreenConfig { Presence = HeroesPresenceKey.Busy };
            ScreenLoader.ReplaceScreenAsync(Screen);
        }
    }
}
