/*
 * Error causes, split by stage and by server versus network failure.
 */
namespace BravoNor.Core.Utilities
{
    public enum GameErrorCode
    {
        Unknown,
        MatchmakingServerFailure,
        MatchmakingNetworkFailure,
        GameInitServerFailure,
        GameInitNetworkFailure,
        PvpModeNetworkFailure
    }
}
