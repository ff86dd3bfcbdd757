using BravoNor.Core.Data;
using BravoNor.Core.Services;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Makes a hero's view from the hero id: the hero's prefab, or a blank object named after the
    /// hero when it has no art.
    /// </summary>
    public class HeroViewFromGuidFactory
    {
        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        public GameObject CreateHeroView(string heroGuid, GameObject parent)
        {
            HeroConfig hero = HeroDataService.GetHero(heroGuid);
            GameObject prefab = ResourceInstantiator.LoadResource<GameObject>("Prefabs/Heroes/" + hero.AssetId);
            GameObject view = prefab != null
                ? ResourceInstantiator.InstantiatePrefabWithoutContextAdd(prefab, parent)
                : new GameObject(hero.AssetId);
            if (parent != null)
            {
                view.transform.SetParent(parent.transform, false);
            }
            return view;
        }
    }
}
