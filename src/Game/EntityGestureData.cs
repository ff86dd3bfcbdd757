using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// A gesture over an entity's view: which entity and where.
    /// </summary>
    public class EntityGestureData
    {
        public int EntityId = -1;
        public Vector2 Position;
    }
}
