/*
 * Implements ISerializationPlatform with Newtonsoft.Json over UTF-8 bytes. Deserialize fills an
 * object the caller supplies instead of creating one.
 */
using System.Text;
using Newtonsoft.Json;

namespace BravoNor.Engine.Dtos
{
    /// <summary>
    /// Stores the data objects as UTF-8 JSON.
    /// </summary>
    public class JsonSerializationPlatform : ISerializationPlatform
    {
        public byte[] Serialize(object item)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(item));
        }

        public void Deserialize(byte[] serialized, object item)
        {
            // Replace makes collections in the JSON overwrite an instance's defaults instead of
            // appending to them.
            JsonConvert.PopulateObject(Encoding.UTF8.GetString(serialized), item,
                new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        }
    }
}
