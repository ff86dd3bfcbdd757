using BravoNor.Engine.Utilities;
using strange.extensions.command.api;

namespace BravoNor.Game
{
    /// <summary>
    /// The start of a match against the AI: the board, the AI's difficulty and selection, the
    /// match in the engine, its game events and in-game quests, the quests' state before the
    /// match, then the first moves. The
    /// opponent data goes after the difficulty so the AI keeps the node's hero.
    /// </summary>
    public class DefaultBindingExecutable : IExecutable
    {
        private readonly ICommandBinding Binding;

        public DefaultBindingExecutable(ICommandBinding binding)
        {
            Binding = binding;
        }

        public void Execute()
        {
            Binding.To<InitializeGameViewCommand>()
                .To<InitializeDynamicDifficultyCommand>()
                .To<InitializeOpponentDataCommand>()
                .To<InitializeGameStateCommand>()
                .To<InitializeGameEventsCommand>()
                .To<InitializeInGameQuestsCommand>()
                .To<BravoNor.Quests.SnapshotInitialQuestProgressCommand>()
                .To<StartGameCommand>();
        }
    }
}
