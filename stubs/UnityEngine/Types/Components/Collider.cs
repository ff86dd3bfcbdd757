// Stand-in for UnityEngine.Collider: an on/off physics shape; no physics runs.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
}
