using System.Collections;
using System.Collections.Generic;
using BravoNor.Engine.Utilities;

namespace BravoNor.Game
{
    /// <summary>
    /// Plays the match's animations in the order queued, one frame step at a time: the next one
    /// starts as soon as the one before can yield. When the queue has run dry it dispatches
    /// AnimationQueueEmptySignal.
    /// </summary>
    public class EffectAnimationQueue
    {
        private readonly List<EffectAnimation> Pending = new List<EffectAnimation>();
        private readonly List<EffectAnimation> Playing = new List<EffectAnimation>();
        private bool IsRunning;

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        [Inject]
        public AnimationQueueEmptySignal EmptySignal { private get; set; }

        public void AddAnimation(EffectAnimation animation)
        {
            Pending.Add(animation);
            NotifyWhenEmpty();
        }

        /// <summary>
        /// Makes sure the queue reports when it is empty, also when nothing was queued.
        /// </summary>
        public void NotifyWhenEmpty()
        {
            if (!IsRunning)
            {
                IsRunning = true;
                RoutineRunner.StartCoroutine(Run());
            }
        }

        public bool IsEmpty()
        {
            return Pending.Count == 0 && Playing.Count == 0;
        }

        private IEnumerator Run()
        {
            Advance();
            while (!IsEmpty())
            {
                yield return null;
                Advance();
            }
            IsRunning = false;
            EmptySignal.Dispatch();
        }

        private void Advance()
        {
            // Steps that finish at once let the ones behind them start in the same frame.
            while (true)
            {
                while (Pending.Count > 0 && (Playing.Count == 0 || Playing[Playing.Count - 1].CanYield()))
                {
                    EffectAnimation next = Pending[0];
                    Pending.RemoveAt(0);
                    Playing.Add(next);
                    next.Start();
                }
                if (Playing.RemoveAll(animation => animation.IsCompleted()) == 0 || Pending.Count == 0)
                {
                    return;
                }
            }
        }
    }
}
