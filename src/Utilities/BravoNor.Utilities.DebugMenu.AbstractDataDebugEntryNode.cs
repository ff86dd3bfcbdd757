using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    public abstract class AbstractDataDebugEntryNode : DebugEntryNode
    {
        /// <summary>
        /// An event to handle incrementing the value of this datum.
        /// </summary>
        public abstract void Increment();
        /// <summary>
        /// An event to handle decrementing the value of this datum.
        /// </summary>
        public abstract void Decrement();
        
        /// <summary>
        /// The default implementation calls the single-step method amount times, so the signal
        /// fires once per step. Zero or a negative amount does nothing.
        /// </summary>
        public virtual void Decrement(int amount)
        {
            for (var i = 0; i < amount; i++)
            {
                Decrement();
            }
        }
        public virtual void Increment(int amount)
        {
            for (var i = 0; i < amount; i++)
            {
                Increment();
            }
        }
    }
}
