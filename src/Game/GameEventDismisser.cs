using System;

namespace BravoNor.Game
{
    /// <summary>
    /// Waits for what makes a game event's message go away, then calls back once.
    /// </summary>
    public interface GameEventDismisser
    {
        void Start(Action onDismissed);

        void Stop();

        /// <summary>
        /// True when the history must wait for the dismissal; false when the player has to act
        /// to dismiss it.
        /// </summary>
        bool BlocksHistory();
    }
}
