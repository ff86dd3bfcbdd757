// Stand-in for MiniJSON (the small JSON library shipped as Json.cs): Serialize writes plain dictionaries, lists and values as JSON through Newtonsoft.Json.
using Newtonsoft.Json;

namespace MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
