using System.Collections.Generic;

namespace BravoNor.Game
{
    /// <summary>
    /// Plays its animations in the order added, each one starting when the one before can yield.
    /// Complete when all are; an empty group completes at once.
    /// </summary>
    public class EffectAnimationGroup : EffectAnimation
    {
        private readonly List<EffectAnimation> Animations = new List<EffectAnimation>();
        private int NextToStart;

        public void AddAnimation(EffectAnimation animation)
        {
            Animations.Add(animation);
        }

        protected override void OnStarted()
        {
            StartReadyAnimations();
        }

        public override bool IsCompleted()
        {
            StartReadyAnimations();
            return NextToStart == Animations.Count && Animations.TrueForAll(animation => animation.IsCompleted());
        }

        public override bool CanYield()
        {
            return IsCompleted();
        }

        private void StartReadyAnimations()
        {
            while (NextToStart < Animations.Count && (NextToStart == 0 || Animations[NextToStart - 1].CanYield()))
            {
                Animations[NextToStart++].Start();
            }
        }
    }
}
