/*
 * Loads a JSON text asset from Resources by key, deserializes it with Newtonsoft.Json and caches
 * the result per service instance, so each key is read from disk at most once on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Reads one JSON data asset per key from Resources under GetRelativePath(), once. A "$type"
    /// entry (a full type name) picks the class of an abstract or interface-typed value.
    /// </summary>
    public abstract class JsonDataService<T>
    {
        /// <summary>
        /// TypeNameHandling.Auto reads a "$type" only where the declared type differs from the
        /// value's; the binder below resolves the name.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = new TypeNameBinder()
        };

        /// <summary>
        /// Per instance; a missing asset throws before anything is stored, so a later call for that
        /// key tries again.
        /// </summary>
        private readonly Dictionary<string, T> DataByKey = new Dictionary<string, T>();

        protected abstract string GetRelativePath();

        public T GetData(string key)
        {
            T data;
            if (!DataByKey.TryGetValue(key, out data))
            {
                // Key and path are joined as is, so GetRelativePath must end with a separator:
                // "Data/" and "x" give "Data/x".
                string path = GetRelativePath() + key;
                TextAsset asset = Resources.Load(path) as TextAsset;
                if (asset == null)
                {
                    throw new MissingJsonException(path);
                }
                data = JsonConvert.DeserializeObject<T>(asset.text, Settings);
                DataByKey[key] = data;
            }
            return data;
        }

        private class TypeNameBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Assembly-qualified names go to the default binder.
                if (assemblyName != null)
                {
                    return base.BindToType(assemblyName, typeName);
                }
                // A bare type name is looked for in each loaded assembly, and the first match
                // wins; with no match the read fails with JsonSerializationException.
                return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null)
                    ?? throw new JsonSerializationException("Unknown type " + typeName);
            }
        }
    }
}
