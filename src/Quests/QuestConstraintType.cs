/*
 * Values are explicit, 0 to 4, so reordering the members keeps their numbers.
 */
namespace BravoNor.Quests
{
    public enum QuestConstraintType
    {
        Source = 0,
        Target = 1,
        Trigger = 2,
        EffectEntitySource = 3,
        GameState = 4
    }
}
