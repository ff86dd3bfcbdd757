/*
 * None is 0, the default of an unset reward type.
 */
namespace BravoNor.Quests
{
    public enum QuestRewardType
    {
        None,
        Gems,
        Silver,
        Sparks,
        Pack,
        Card
    }
}
