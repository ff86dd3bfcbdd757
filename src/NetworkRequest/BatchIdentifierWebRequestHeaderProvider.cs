/*
 * Supplies a request header carrying a batch identifier; a null or empty identifier is rejected in
 * the constructor with ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.NetworkRequest
{
    public class BatchIdentifierWebRequestHeaderProvider : WebRequestHeaderProvider
    {
        public const String HEADER_NAME = "X-Pvzh-Sync-Guid";
        public readonly String BatchIdentifier;

        public BatchIdentifierWebRequestHeaderProvider(String batchIdentifier)
        {
            if (String.IsNullOrEmpty(batchIdentifier))
            {
                throw new ArgumentOutOfRangeException();
            }

            BatchIdentifier = batchIdentifier;
        }

        public void AddHeaders(Dictionary<String, String> headerDictionary)
        {
            // Dictionary.Add throws ArgumentException if the dictionary already holds this header
            // name.
            headerDictionary.Add(HEADER_NAME, BatchIdentifier);
        }
    }
}
