/*
 * Declares the four hero reward choices, a builder that turns one choice into a
 * HeroRewardChoiceConfig, and the destinations after narration.
 */
using BravoNor.Core.Data;

namespace BravoNor.HeroReward
{
    public enum HeroRewardChoice 
    {
        Plants1,
        Plants2,
        Zombies1,
        Zombies2
    }

    public interface HeroRewardChoiceConfigBuilder {
        HeroRewardChoiceConfig Build(HeroRewardChoice heroRewardChoice);
    }
    
    public enum PostNarrationDestination {
        HeroSelect,
        PlantHeadquartersIntro
    }
}
