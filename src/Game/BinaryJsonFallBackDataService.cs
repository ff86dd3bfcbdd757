using System;
using BravoNor.Engine.Dtos;
using BravoNor.Utilities;
using Newtonsoft.Json;

namespace BravoNor.Game
{
    /// <summary>
    /// Reads data from a file under GetRelativePath(): from its binary form (the same path with
    /// ".bytes") when that exists, else from the JSON file at the path. Null when neither is there
    /// or the file cannot be read.
    /// </summary>
    public abstract class BinaryJsonFallBackDataService<T> where T : class, new()
    {
        public const string BINARY_EXTENSION = ".bytes";

        [Inject]
        public FileSystem FileSystem { protected get; set; }

        [Inject]
        public ISerializationPlatform SerializationPlatform { protected get; set; }

        protected abstract string GetRelativePath();

        public T GetData(string key)
        {
            string path = GetRelativePath() + key;
            try
            {
                if (FileSystem.FileExists(path + BINARY_EXTENSION))
                {
                    var data = new T();
                    SerializationPlatform.Deserialize(FileSystem.LoadFileBinary(path + BINARY_EXTENSION), data);
                    return data;
                }
                return FileSystem.FileExists(path) ? JsonConvert.DeserializeObject<T>(FileSystem.LoadFile(path)) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
