/*
 * Complete is 0, so it is the default value of an unset status.
 */
namespace BravoNor.Quests
{
    public enum QuestChainStatus
    {
        Complete,
        InProgress,
        Locked
    }
}
