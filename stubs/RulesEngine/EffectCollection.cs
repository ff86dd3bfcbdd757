// Stand-in for the rules engine's BravoNor.Engine.EffectCollection: the stack of blocking effects that wait for a player's answer.
using System.Collections.Generic;

namespace BravoNor.Engine
{
    public class EffectCollection
    {
        private readonly List<Effect> Effects = new List<Effect>();

        /// <summary>The effect on top, or null when nothing blocks.</summary>
        public Effect Peek()
        {
            return Effects.Count == 0 ? null : Effects[Effects.Count - 1];
        }

        public void Push(Effect effect)
        {
            Effects.Add(effect);
        }

        public Effect Pop()
        {
            Effect top = Peek();
            if (top != null)
            {
                Effects.RemoveAt(Effects.Count - 1);
            }
            return top;
        }

        public void Clear()
        {
            Effects.Clear();
        }

        public int Count
        {
            get { return Effects.Count; }
        }
    }
}
