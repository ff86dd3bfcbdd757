/*
 * A single Redeem call with no arguments and no result.
 */
namespace BravoNor.Quests
{
    public interface QuestRedemption
    {
        void Redeem();
    }
}
