using BravoNor.Engine;

namespace BravoNor.Core.AI.AiActions
{
    /// <summary>
    /// One action the AI has decided on. Descriptors are pooled.
    /// </summary>
    public abstract class AiActionDescriptor : Poolable
    {
        public int PlayerId = -1;

        public abstract string ToDebugString();

        public virtual void HandleReturnToPool(InstanceManager instanceManager)
        {
            PlayerId = -1;
        }

        public override string ToString()
        {
            return ToDebugString();
        }
    }
}
