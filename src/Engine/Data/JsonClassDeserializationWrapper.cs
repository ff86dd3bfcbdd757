/*
 * Wraps Newtonsoft.Json's JsonConvert in virtual methods that a subclass can override. The generic
 * overloads call the Type-based ones, so overriding Serialize(Type, object) or Deserialize(Type,
 * string) also changes the generic paths.
 */
using System;
using Newtonsoft.Json;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// Turns objects into JSON and back, by their declared type.
    /// </summary>
    public class JsonClassDeserializationWrapper
    {
        public virtual string Serialize(Type type, object value)
        {
            return JsonConvert.SerializeObject(value, type, Formatting.None, null);
        }

        public virtual string SerializePretty(Type type, object value)
        {
            return JsonConvert.SerializeObject(value, type, Formatting.Indented, null);
        }

        public virtual string Serialize<T>(T value)
        {
            return Serialize(typeof(T), value);
        }

        public virtual object Deserialize(Type type, string json)
        {
            return JsonConvert.DeserializeObject(json, type);
        }

        public virtual T Deserialize<T>(string json)
        {
            // JSON null gives null, which this cast lets through for a reference-type T.
            return (T)Deserialize(typeof(T), json);
        }
    }
}
