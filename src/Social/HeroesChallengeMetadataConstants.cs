/*
 * Shared faction codes, plus the version that new metadata objects start with.
 */
namespace BravoNor.Social
{
    public abstract class HeroesChallengeMetadataConstants
    {
        public const string PLANT_FACTION_STRING = "P";
        public const string ZOMBIE_FACTION_STRING = "Z";
        public const int CURRENT_VERSION = 1;
    }
}
