/*
 * Exception that carries only a message and adds no members of its own.
 */
using System;

namespace BravoNor.Application
{
    public class CardDataException : Exception
    {
        public CardDataException(string message)
            : base(message)
        {
        }
    }
}
