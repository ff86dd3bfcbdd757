namespace BravoNor.Engine.Data
{
    /// <summary>
    /// INVALID is the value of quest data saved before the type was stored. The quest code names
    /// the hero and feature-unlock types in more than one spelling; each spelling is the same type.
    /// </summary>
    public enum QuestType
    {
        INVALID,
        Normal,
        LinearProgression,
        HeroQuest,
        Hero = HeroQuest,
        HERO = HeroQuest,
        FeatureUnlock,
        FEATURE_UNLOCK = FeatureUnlock,
        RANDOM,
        SEASONAL
    }
}
