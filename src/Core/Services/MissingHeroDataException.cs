/*
 * Raised by JsonHeroDataService for a null or unknown hero id.
 */
using System;

namespace BravoNor.Core.Services
{
    public class MissingHeroDataException : Exception
    {
        public MissingHeroDataException(string heroId) : base("No hero data for hero id " + heroId)
        {
        }
    }
}
