// Stand-in for AntFarm.IResourceLoader: how the social module loads and clones its prefabs, through the game's loader delegates.
using UnityEngine;

namespace AntFarm
{
    public interface IResourceLoader
    {
        Object LoadResource(string path);

        GameObject InstantiatePrefab(GameObject prefab);
    }

    /// <summary>
    /// Uses the delegates the game sent with SetupResourceLoaderSignal, the engine until then.
    /// </summary>
    public class AntFarmResourceLoader : IResourceLoader
    {
        [Inject] public SetupResourceLoaderSignal SetupResourceLoaderSignal { get; set; }

        private ResourceLoaderDelegates Delegates;

        [PostConstruct]
        public void Init()
        {
            SetupResourceLoaderSignal.AddListener(delegates => Delegates = delegates);
        }

        public Object LoadResource(string path)
        {
            return Delegates != null && Delegates.loader != null ? Delegates.loader(path) : Resources.Load(path);
        }

        public GameObject InstantiatePrefab(GameObject prefab)
        {
            return Delegates != null && Delegates.instantiator != null ? Delegates.instantiator(prefab) : Object.Instantiate(prefab);
        }
    }
}
