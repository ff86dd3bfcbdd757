using BravoNor.Core.AI.AiActions;
using BravoNor.Engine;

namespace BravoNor.Core.AI.Behavior
{
    /// <summary>
    /// Carries out one AI action; UpdateAction is called until IsDone. Executors are pooled.
    /// </summary>
    public abstract class AiActionExecutor : Poolable
    {
        public abstract void Initialize(AiActionDescriptor descriptor);

        public abstract bool IsDone();

        public abstract void UpdateAction();

        public abstract void HandleReturnToPool(InstanceManager instanceManager);
    }
}
