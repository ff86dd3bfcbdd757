/*
 * Thrown by JsonDataService when no text asset exists at the joined path.
 */
using System;

namespace BravoNor.Game
{
    public class MissingJsonException : Exception
    {
        public MissingJsonException(string path) : base("No JSON data at " + path)
        {
        }
    }
}
