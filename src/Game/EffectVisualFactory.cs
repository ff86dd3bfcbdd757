using System;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// An effect visual a card shows for one animation event; it is precached with the card.
    /// </summary>
    public abstract class EffectVisualFactory : MonoBehaviour, PrecacheableResource
    {
        public AnimationEventType EventType;
        public int EventId;
        public bool ApplyTargetReaction = true;
        public string VisualPrefabPath;

        public virtual void Precache(ResourceCache cacher, Action onCached)
        {
            if (string.IsNullOrEmpty(VisualPrefabPath))
            {
                onCached();
                return;
            }
            cacher.CacheResource<GameObject>(VisualPrefabPath, (path, cached) => onCached());
        }
    }
}
