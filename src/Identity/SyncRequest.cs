using BravoNor.Engine.Utilities;

namespace BravoNor.Identity
{
    /// <summary>
    /// Handed to a sync command with its sync signal; the command reports its outcome exactly
    /// once through OnCompletion.
    /// </summary>
    public abstract class SyncRequest
    {
        public SyncLevelRequired LevelRequired;

        public abstract void OnCompletion(bool success);
    }
}
