using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// The lasting visuals a card shows, at most one of each type.
    /// </summary>
    public class CardVisualEffectManager
    {
        private readonly List<CardVisualEffect> Effects = new List<CardVisualEffect>();

        public CardVisualEffect AddEffect(CardVisualEffectType type, GameObject visual)
        {
            CardVisualEffect effect = GetEffectOfType(type);
            if (effect == null)
            {
                effect = new CardVisualEffect(type, visual);
                effect.OnDestroy = () => Effects.Remove(effect);
                Effects.Add(effect);
            }
            return effect;
        }

        /// <summary>
        /// Null when the card shows no visual of the type.
        /// </summary>
        public CardVisualEffect GetEffectOfType(CardVisualEffectType type)
        {
            return Effects.Find(effect => effect.Type == type);
        }
    }
}
