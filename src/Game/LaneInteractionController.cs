using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// How a lane reacts while a card is dragged over it, and which spot a drop lands on.
    /// </summary>
    public interface LaneInteractionController
    {
        void Start();
        void Stop();
        void Cancel();
        LaneUIPosition GetOrderAt(Vector2 position);
    }
}
