using BravoNor.Engine.Utilities;
using strange.extensions.command.api;

namespace BravoNor.Game
{
    /// <summary>
    /// The start of a PvP match: the board and the opponent found by matchmaking, without the
    /// AI's difficulty, then the match, its game events and in-game quests, the quests' state before the match
    /// and the first moves.
    /// </summary>
    public class PVPBindingExecutable : IExecutable
    {
        private readonly ICommandBinding Binding;

        public PVPBindingExecutable(ICommandBinding binding)
        {
            Binding = binding;
        }

        public void Execute()
        {
            Binding.To<InitializeGameViewCommand>()
                .To<InitializeOpponentDataCommand>()
                .To<BravoNor.PVP.PvpInitializeGameStateCommand>()
                .To<InitializeGameStateCommand>()
                .To<InitializeGameEventsCommand>()
                .To<InitializeInGameQuestsCommand>()
                .To<BravoNor.Quests.SnapshotInitialQuestProgressCommand>()
                .To<StartGameCommand>();
        }
    }
}
