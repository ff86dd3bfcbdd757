// Stand-in for the rules engine's BravoNor.Engine.Poolable: an object its InstanceManager reuses.
namespace BravoNor.Engine
{
    /// <summary>
    /// An object the InstanceManager reuses; it clears its state when handed back.
    /// </summary>
    public interface Poolable
    {
        void HandleReturnToPool(InstanceManager instanceManager);
    }
}
