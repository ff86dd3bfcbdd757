/*
 * Builds the rank request body from the persona ids, logs it at verbose level and returns it.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using Newtonsoft.Json.Linq;

namespace BravoNor.Social
{
    /// <summary>
    /// The rank request body: {"PersonaIds": [...]}.
    /// </summary>
    public class FriendRankDataDtoConverter : IFriendRankDataDtoConverter
    {
        public string ConvertToDataDto(ChannelLogger logger, List<string> personaIds)
        {
            // Formatting.None writes one line, for example {"PersonaIds":["a","b"]}; a null list
            // throws here.
            string dto = new JObject { ["PersonaIds"] = new JArray(personaIds.ToArray()) }.ToString(Newtonsoft.Json.Formatting.None);
            logger.LogVerbose("SOCIAL", "Friend rank request: " + dto);
            return dto;
        }
    }
}
