/*
 * Loads every hero once after injection and serves them by Guid, throwing MissingHeroDataException
 * for an unknown or null id.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Engine.Data;
using UnityEngine;

namespace BravoNor.Core.Services
{
    /// <summary>
    /// Hero definitions read once from the hero data asset, a JSON list of HeroConfig; the ids
    /// keep the order of that list.
    /// </summary>
    public class JsonHeroDataService : HeroDataService
    {
        public const string HERO_DATA_PATH = "DataAssets/Heroes";

        [Inject]
        public JsonClassDeserializationWrapper JsonSerializer { private get; set; }

        private readonly Dictionary<string, HeroConfig> HeroesById = new Dictionary<string, HeroConfig>();
        private readonly List<string> HeroIds = new List<string>();

        /// <summary>
        /// This runs after injection, so JsonSerializer is already set; a missing asset throws
        /// before any hero is added.
        /// </summary>
        [PostConstruct]
        public void LoadHeroData()
        {
            TextAsset asset = Resources.Load(HERO_DATA_PATH) as TextAsset;
            if (asset == null)
            {
                throw new InvalidOperationException("Hero data asset missing: " + HERO_DATA_PATH);
            }
            var heroes = (List<HeroConfig>)JsonSerializer.Deserialize(typeof(List<HeroConfig>), asset.text);
            foreach (HeroConfig hero in heroes)
            {
                // A repeated Guid replaces the earlier config in the map but is added to HeroIds
                // again, so the id list can hold duplicates.
                HeroesById[hero.Guid] = hero;
                HeroIds.Add(hero.Guid);
            }
        }

        public HeroConfig GetHero(string heroId)
        {
            HeroConfig hero;
            // Null is checked first because Dictionary.TryGetValue throws ArgumentNullException on
            // a null key.
            if (heroId == null || !HeroesById.TryGetValue(heroId, out hero))
            {
                throw new MissingHeroDataException(heroId);
            }
            return hero;
        }

        public List<string> GetAllHeroIds()
        {
            // Returns a copy, so callers can change the list without touching the stored order.
            return new List<string>(HeroIds);
        }
    }
}
