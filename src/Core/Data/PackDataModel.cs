using System.Collections.Generic;
using BravoNor.Engine.Data;

namespace BravoNor.Core.Data
{
    /// <summary>
    /// The pack data and pack art map, each a flat JSON object of keys to values. Text that does not
    /// parse throws and leaves the earlier data in place.
    /// </summary>
    public class PackDataModel
    {
        [Inject]
        public JsonClassDeserializationWrapper JsonSerializer { private get; set; }

        public Dictionary<string, string> PackData { get; private set; } = new Dictionary<string, string>();

        public Dictionary<string, string> PackArtMap { get; private set; } = new Dictionary<string, string>();

        public void SetPackData(string pureKvJson)
        {
            PackData = Parse(pureKvJson);
        }

        public void SetPackArtMapData(string pureKvJson)
        {
            PackArtMap = Parse(pureKvJson);
        }

        private Dictionary<string, string> Parse(string pureKvJson)
        {
            var values = JsonSerializer.Deserialize<Dictionary<string, string>>(pureKvJson);
            if (values == null)
            {
                throw new System.FormatException("Pack data is not a JSON object.");
            }
            return values;
        }
    }
}
