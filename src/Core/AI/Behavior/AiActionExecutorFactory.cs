/*
 * Picks an executor from the descriptor's type: a play descriptor gets a play executor, and any
 * other descriptor gets an end-phase executor. The executor is initialized with the descriptor
 * before it is returned.
 */
using BravoNor.Core.AI.AiActions;
using strange.extensions.injector.api;

namespace BravoNor.Core.AI.Behavior
{
    public class AiActionExecutorFactory
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }

        public AiActionExecutor CreateExecutorForDescriptor(AiActionDescriptor descriptor)
        {
            AiActionExecutor executor;
            if (descriptor is PlayCardAiActionDescriptor)
            {
                executor = Binder.GetInstance<PlayCardAiActionExecutor>();
            }
            else
            {
                executor = Binder.GetInstance<EndPhaseAiActionExecutor>();
            }
            executor.Initialize(descriptor);
            return executor;
        }
    }
}
