// Stand-in for Lanronix.Copernicus.Unity.UnityFilePersistor: keeps the Copernicus SDK's files, named with a prefix, in a folder (the engine's persistent data path unless a subclass gives another).
using System.IO;
using UnityEngine;

namespace Lanronix.Copernicus.Unity
{
    public class UnityFilePersistor : IPersistor
    {
        private readonly string Prefix;

        public UnityFilePersistor(string prefix)
        {
            Prefix = prefix;
        }

        protected virtual string GetBasePath()
        {
            return UnityEngine.Application.persistentDataPath;
        }

        public void Save(string name, string contents)
        {
            Directory.CreateDirectory(GetBasePath());
            File.WriteAllText(GetPath(name), contents);
        }

        public string Load(string name)
        {
            string path = GetPath(name);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        private string GetPath(string name)
        {
            return Path.Combine(GetBasePath(), Prefix + name);
        }
    }
}
