/*
 * Exception type that only passes a message to its base.
 */
using System;

namespace BravoNor.Identity
{
    public class UserServiceException : Exception
    {
        public UserServiceException(string message) : base(message)
        {
        }
    }
}
