/*
 * Screen configuration holding the challenge state that the holding-tank screen reads.
 */
namespace BravoNor.Social
{
    using AntFarm;

    public class ChallengeHoldingTankConfig
    {
        public ChallengeState ChallengeState;
    }
}
