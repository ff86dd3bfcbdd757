/*
 * Serializable faction payload with a version number. SetFaction stores the plant code for Plants
 * and the zombie code for any other faction. GetFaction maps the plant code back to Plants and
 * anything else, including null or unknown strings, to Zombies.
 */
using BravoNor.Engine;
using System;

namespace BravoNor.Social
{
    [Serializable]
    public class HeroesChallengeMetadata
    {
        public string FactionString;
        public int MetadataVersion = HeroesChallengeMetadataConstants.CURRENT_VERSION;

        public void SetFaction(FactionType faction)
        {
            FactionString = faction == FactionType.Plants
                ? HeroesChallengeMetadataConstants.PLANT_FACTION_STRING
                : HeroesChallengeMetadataConstants.ZOMBIE_FACTION_STRING;
        }

        public FactionType GetFaction()
        {
            return FactionString == HeroesChallengeMetadataConstants.PLANT_FACTION_STRING
                ? FactionType.Plants
                : FactionType.Zombies;
        }
    }
}
