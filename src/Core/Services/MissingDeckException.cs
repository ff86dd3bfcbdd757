/*
 * Raised for unknown or null deck ids; the message names the id.
 */
using System;

namespace BravoNor.Core.Services
{
    public class MissingDeckException : Exception
    {
        public MissingDeckException(string deckId) : base("No deck data for deck id " + deckId)
        {
        }
    }
}
