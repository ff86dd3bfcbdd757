/*
 * After a PvE match, computes the change to the player's PvE Elo tag. The current node's config
 * gives the opponent's base rating and a gain multiplier. The calculator's new rating minus the
 * current one, scaled by the multiplier, is dispatched with the old rating for recording, passed
 * to the EloPve tag and saved. The K factor switches from the initial value to the certain value
 * once the completed-game count, less the reset count and constructed games, passes the
 * provisional period.
 */
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;

namespace BravoNor.Progression
{
    public class UpdatePvEEloExecutable : MatchResultExecutable
    {
        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public EloCalculator EloCalculator { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        [Inject]
        public DynamicDifficultyDataService DynamicDifficultyDataService { private get; set; }

        [Inject]
        public CurrentNodeConfigGrabber Grabboid { private get; set; }

        [Inject]
        public RecordPveEloUpdateSignal RecordPveEloUpdateSignal { private get; set; }

        public void Execute(MatchResult result)
        {
            NodeConfig config = Grabboid.GrabCurrentConfig();

            int currentElo = UserService.GetTagValue(UserTag.EloPve);
            // The opponent's rating is the node's base Elo plus the bonus of the difficulty band
            // the AI played with, chosen by the player's daily defeats.
            int opponentElo = GetOpponentElo(currentElo, config);
            int kValue = DetermineKValueForUser();
            int newElo = EloCalculator.CalculatePlayerElo(currentElo, opponentElo, kValue, result);
            // The cast truncates toward zero: a change of 10 with multiplier 0.5 gives 5, and a
            // change of -3 gives -1.5, then -1.
            int eloGain = (int) ((newElo - currentElo) * config.EloGainMultiplier);
            RecordPveEloUpdateSignal.Dispatch(currentElo, eloGain);

            // The tag is given the gain, not the new rating.
            UserService.Tag(UserTag.EloPve, eloGain);
            UserService.Save();
        }

        private int GetOpponentElo(int currentElo, NodeConfig config)
        {
            DynamicDifficultyConfig difficultyConfig = DynamicDifficultyDataService.GetDifficultyConfig(UserService.GetTagValue(UserTag.DailyDefeats));
            int opponentElo = config.OpponentElo + difficultyConfig.AiEloBonus;
            return opponentElo;
        }

        private int DetermineKValueForUser()
        {
            int totalWins = UserService.GetTagValue(UserTag.CompletedCampaignGames) + UserService.GetTagValue(UserTag.CompletedCasualGames);
            int completedConstructedGames = UserService.GetTagValue(UserTag.CompletedConstructedGames);
            int lastChangedWinsCount = UserService.GetTagValue(UserTag.EloPveResetPlayedCount);
            // Example: 40 campaign and 20 casual games, a reset count of 10 and 5 constructed
            // games give 60 - 10 - 5 = 45.
            int nonPassThroughWins = totalWins - lastChangedWinsCount - completedConstructedGames;

            int initialEloK = GatsClient.GetIntegerProperty("InitialEloKValue", 150);
            int certainEloK = GatsClient.GetIntegerProperty("CertainEloKValue", 70);
            int provisionalPeriod = GatsClient.GetIntegerProperty("PvEProvisionPeriodLength", 43);

            // With the properties returning 150, 70 and 43, the count of 45 exceeds 43 and K is
            // 70; at exactly 43 the strict comparison keeps K at 150.
            return nonPassThroughWins > provisionalPeriod ? certainEloK : initialEloK;
        }
    }
}
