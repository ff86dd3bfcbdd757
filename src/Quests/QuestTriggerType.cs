/*
 * Values are explicit, from PlayCard = 0 to KillCard = 21, so reordering lines keeps each number
 * and a new trigger takes the next free value.
 */
namespace BravoNor.Quests
{
    public enum QuestTriggerType
    {
        PlayCard = 0,
        DoDamage = 1,
        BonusAttack = 2,
        BuffCard = 3,
        MoveCard = 4,
        GrantAbility = 5,
        CreateCard = 6,
        DestroyCard = 7,
        DrawCard = 8,
        BounceCard = 9,
        FreezeCard = 10,
        Heal = 11,
        RevealFromGravestone = 12,
        LoseGame = 13,
        StartTurn = 14,
        EndPlayerPhase = 15,
        FrenzyAttack = 16,
        ComeIntoPlay = 17,
        LaneCombatStart = 18,
        GainExtraSun = 19,
        BuyCard = 20,
        KillCard = 21,
    }
}
