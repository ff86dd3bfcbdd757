using System;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// A lasting visual on a card (e.g. frozen). Hide removes it and calls OnDestroy once it is
    /// gone.
    /// </summary>
    public class CardVisualEffect
    {
        public Action OnDestroy;

        public CardVisualEffect(CardVisualEffectType type, GameObject visual)
        {
            Type = type;
            Visual = visual;
        }

        public CardVisualEffectType Type { get; private set; }

        public GameObject Visual { get; private set; }

        public void Hide()
        {
            if (Visual != null)
            {
                UnityEngine.Object.Destroy(Visual);
            }
            Visual = null;
            if (OnDestroy != null)
            {
                OnDestroy();
            }
        }
    }
}
