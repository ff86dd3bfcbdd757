using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// One step of the match as the view shows it. The queue starts it, lets the next step start
    /// once it CanYield, and drops it once IsCompleted. Subclasses may also dispatch CompleteSignal.
    /// </summary>
    public abstract class EffectAnimation
    {
        public readonly Signal<EffectAnimation> CompleteSignal = new Signal<EffectAnimation>();

        protected readonly List<LTDescr> RunningTweens = new List<LTDescr>();

        public bool IsStarted { get; private set; }

        public void Start()
        {
            IsStarted = true;
            OnStarted();
        }

        protected abstract void OnStarted();

        public abstract bool IsCompleted();

        public abstract bool CanYield();
    }
}
