/*
 * Builds a DTO string from persona ids and takes a logger.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Social
{
    public interface IFriendRankDataDtoConverter
    {
        string ConvertToDataDto(ChannelLogger logger, List<string> personaIds);
    }
}
