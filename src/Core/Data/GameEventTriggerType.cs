/*
 * Which moment a game event's trigger waits for; the trigger's other fields narrow it down.
 */
namespace BravoNor.Core.Data
{
    public enum GameEventTriggerType
    {
        CardPlayed,
        TurnEvent,
        FirstBlock,
        PlayedAllCards,
        BeforeCombatWithBlock,
        AllInstancesOfRecord,
        DrawSpecificCard,
        AllInstancesOfPlayCard,
        NewCards,
        TransientModel,
        DestroyedCard
    }
}
