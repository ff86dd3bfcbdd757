using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// The card being dragged from the local hand and where the pointer is; -1 for no card.
    /// </summary>
    public class DragModel
    {
        public int CardEntityId = -1;
        public Vector3 DragPosition;
    }
}
