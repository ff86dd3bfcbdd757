// Stand-in for the rules engine's BravoNor.Engine.EffectRouter: hands each resolved effect to the callbacks registered for its type.
using System;
using System.Collections.Generic;

namespace BravoNor.Engine
{
    public class EffectRouter
    {
        private readonly Dictionary<Type, List<Action<Effect>>> Handlers = new Dictionary<Type, List<Action<Effect>>>();

        public void RegisterForEffect(Type effectType, Action<Effect> callback)
        {
            List<Action<Effect>> handlers;
            if (!Handlers.TryGetValue(effectType, out handlers))
            {
                handlers = new List<Action<Effect>>();
                Handlers[effectType] = handlers;
            }
            handlers.Add(callback);
        }

        public void UnregisterForEffect(Type effectType, Action<Effect> callback)
        {
            List<Action<Effect>> handlers;
            if (Handlers.TryGetValue(effectType, out handlers))
            {
                handlers.Remove(callback);
            }
        }

        public void Route(Effect effect)
        {
            List<Action<Effect>> handlers;
            if (Handlers.TryGetValue(effect.GetType(), out handlers))
            {
                foreach (Action<Effect> handler in handlers.ToArray())
                {
                    handler(effect);
                }
            }
        }
    }
}
