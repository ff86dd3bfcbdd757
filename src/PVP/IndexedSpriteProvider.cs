/*
 * Loads sprites by integer index on first request and caches them per instance. Subclasses supply
 * the path format and how an index fills it.
 */
using System.Collections.Generic;

using UnityEngine;

namespace BravoNor.PVP {

    public abstract class IndexedSpriteProvider {

        private readonly Dictionary<int, Sprite> Sprites = new Dictionary<int, Sprite>();

        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        public virtual Sprite GetSpriteAt(int index) {
            Sprites.TryGetValue(index, out Sprite sprite);
            // A missing key and a cached null both lead to a load, so a null result is loaded
            // again on the next call.
            if (null == sprite ) {
                string format = GetSpritePathFormat();
                string path = GetSpritePath(format, index);
                sprite = ResourceLoader.LoadResource<Sprite>(path);
                Sprites[index] = sprite;
            }
            return sprite;
        }

        protected abstract string GetSpritePath(string pathFormat, int index);

        protected abstract string GetSpritePathFormat();
    }
}
