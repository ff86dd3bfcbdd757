namespace BravoNor.Core.AI.Behavior
{
    /// <summary>
    /// Plays one side's turn: StartPlay begins it, UpdatePlay is polled until it returns true.
    /// </summary>
    public interface PlayerBehaviorRunner
    {
        void StartPlay(int playerId);

        bool UpdatePlay();
    }
}
