/*
 * Builds Draper attributes from GATS string properties. For every name in
 * DraperAttributeNames.AllAttributeNames, it reads the property with the DraperCheat_ prefix,
 * defaulting to an empty string, and stores the value under the unprefixed name.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using LanroNix.DraperClient;
using BravoNor.Common;

namespace BravoNor.Draper
{
    [UsedImplicitly]
    public class GatsDraperAttributesBuilder : DraperAttributesBuilderInterface {

        [Inject]
        [UsedImplicitly]
        public GatsClientInterface GatsClient { private get; set; }

        private const string GATS_ATTRIBUTE_PREFIX = "DraperCheat_";
    
        public Dictionary<string, string> BuildCurrentAttributes()
        {
            return GetAttributes();
        }

        private Dictionary<string, string> GetAttributes()
        {
            var bagOutput = new Dictionary<string, string>();
            foreach (var attribName in DraperAttributeNames.AllAttributeNames)
            {
                var fullPropNameToLookUp = GATS_ATTRIBUTE_PREFIX + attribName;
                var propValue = GatsClient.GetStringProperty(fullPropNameToLookUp, string.Empty);
                // Add throws on a repeated key, so the name list must hold no duplicates.
                bagOutput.Add(attribName, propValue);
            }
            return bagOutput;
        }
    }
}
