using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game
{
    /// <summary>
    /// Takes a play that reports a failure the match cannot go on from: it is logged and the match
    /// goes into its error state.
    /// </summary>
    public class HorribleFailureService
    {
        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        public void Process(Play play)
        {
            Logger.LogError("GAME", "Horrible failure sent by player " + play.PlayerId);
            GameModel.SetErrorState(new GameError { ErrorCode = GameErrorCode.Unknown });
        }
    }
}
