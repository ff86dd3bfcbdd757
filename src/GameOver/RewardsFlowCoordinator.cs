/*
 * Declares the events, states and single-card screen types of a rewards flow.
 */
using BravoNor.Core.Data;

namespace BravoNor.GameOver
{
    public enum RewardsFlowEvent
    {
        Start,
        NoMoreSilverExplanationFinished,
        RewardsCollected
    }

    /// <summary>
    /// Unstarted comes first, so it is the default value (0) of a RewardsFlowState field.
    /// </summary>
    public enum RewardsFlowState
    {
        Unstarted,
        NoMoreSilverRewards,
        SilverRewards,
        GemRewards,
        PackRewards,
        SingleCardRewards,
        Finished
    }

    public enum SingleCardRewardScreenType
    {
        Loss,
        Win
    }
}
