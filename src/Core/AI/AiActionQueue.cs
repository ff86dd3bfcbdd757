/*
 * A first-in, first-out wrapper: the generator fills it and a runner peeks and dequeues. Both peek
 * and dequeue return null when the queue is empty instead of throwing.
 */
using System.Collections.Generic;
using BravoNor.Core.AI.AiActions;

namespace BravoNor.Core.AI
{
    /// <summary>
    /// The AI's planned actions, first to do at the head.
    /// </summary>
    public class AiActionQueue
    {
        private readonly Queue<AiActionDescriptor> Actions = new Queue<AiActionDescriptor>();

        public void EnqueueAction(AiActionDescriptor descriptor)
        {
            Actions.Enqueue(descriptor);
        }

        public bool HasAction()
        {
            return Actions.Count > 0;
        }

        public AiActionDescriptor PeekAction()
        {
            return Actions.Count > 0 ? Actions.Peek() : null;
        }

        public AiActionDescriptor DeqeueueAction()
        {
            return Actions.Count > 0 ? Actions.Dequeue() : null;
        }
    }
}
