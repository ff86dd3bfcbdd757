using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// A visual that stays on the card after its animation event, until it is removed.
    /// </summary>
    public class PersistentVisualFactory : MonoBehaviour
    {
        public AnimationEventType EventType;
        public int EventId;
        public string VisualPrefabPath;
    }
}
