using BravoNor.Game;
using UnityEngine;

namespace BravoNor.Engine.Animations
{
    /// <summary>
    /// A pause of Seconds between steps, so the board can be followed.
    /// </summary>
    public class DelayEffectAnimation : EffectAnimation
    {
        public float Seconds;
        private float EndTime;

        public override bool IsCompleted()
        {
            return IsStarted && Time.time >= EndTime;
        }

        public override bool CanYield()
        {
            return IsCompleted();
        }

        protected override void OnStarted()
        {
            EndTime = Time.time + Seconds;
        }
    }
}
