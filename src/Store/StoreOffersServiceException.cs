/*
 * Defines the store offers service's exception and a subtype for missing platform store data; both
 * carry only a message.
 */
using System;

namespace BravoNor.Store
{
    public class StoreOffersServiceException : Exception
    {
        public StoreOffersServiceException(string message): base(message) {}
    }

    public class NoPlatformStoreDataException : StoreOffersServiceException
    {
        public NoPlatformStoreDataException(string message): base(message) {}
    }
}
