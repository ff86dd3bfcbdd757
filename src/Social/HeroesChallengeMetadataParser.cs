using Newtonsoft.Json;
using System;
using UnityEngine;

namespace BravoNor.Social
{
    public class HeroesChallengeMetadataParser
    {
        /// <summary>
        /// Returns null on malformed JSON instead of throwing, so callers must check for null.
        /// </summary>
        public HeroesChallengeMetadata ParseFromMetadataString(string metadataString)
        {
            try
            {
                // HeroesChallengeMetadata is marked as serializable, and therefore we can use Unity's builtin JSON parser
                // https://docs.unity3d.com/ScriptReference/JsonUtility.FromJson.html
                HeroesChallengeMetadata metadata = JsonUtility.FromJson<HeroesChallengeMetadata>(metadataString);
                return metadata;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Returns an empty string if serialization fails, so an empty result means nothing could
        /// be written.
        /// </summary>
        public string ParseToMetadataString(HeroesChallengeMetadata metadataObject)
        {
            try
            {
                // HeroesChallengeMetadata is marked as serializable, and therefore we can use Unity's builtin JSON parser
                // https://docs.unity3d.com/ScriptReference/JsonUtility.ToJson.html
                string metadataString = JsonUtility.ToJson(metadataObject);
                return metadataString;
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }
    }
}
