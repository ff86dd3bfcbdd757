/*
 * A UnityFilePersistor whose base path is the injected FilePaths.PersistentDataPath. FilePaths
 * must be injected before GetBasePath is first called.
 */
using Lanronix.Copernicus.Unity;
using BravoNor.Application;

namespace BravoNor.Common
{
    public class HeroesUnityFilePersistor : UnityFilePersistor
    {
        [Inject]
        public FilePaths FilePaths { private get; set; }

        public HeroesUnityFilePersistor(string prefix) : base(prefix) { }

        protected override string GetBasePath()
        {
            return FilePaths.PersistentDataPath;
        }
    }
}
