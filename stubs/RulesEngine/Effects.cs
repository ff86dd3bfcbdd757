// Stand-in for the rules engine's BravoNor.Engine.Effects: the effect types; the stand-in's rules resolve the ones marked "routed", the others name mechanics it does not have.
namespace BravoNor.Engine.Effects
{
    /// <summary>Blocks until the targeted player plays cards or ends the phase.</summary>
    public class MainPhaseBlockingEffect : Effect
    {
    }

    /// <summary>Blocks both players while they choose cards to mulligan.</summary>
    public class MulliganPhaseBlockingEffect : Effect
    {
    }

    // routed: source the card, target the lane entity.
    public class PlayCardEffect : Effect
    {
    }

    // routed: source the attacker, target the damaged entity.
    public class DamageEffect : Effect
    {
        public int DamageAmount;
    }

    // routed: target the destroyed card.
    public class DestroyCardEffect : Effect
    {
    }

    // routed: source the card, target the player.
    public class DiscardFromPlayEffect : Effect
    {
    }

    // routed: source the card drawn, target the player.
    public class DrawCardEffect : Effect
    {
    }

    // routed: target each player at the start of a turn.
    public class TurnStartEffect : Effect
    {
    }

    // routed: target the player whose phase ended.
    public class PlayerPhaseEndEffect : Effect
    {
    }

    // routed: target the player who gains the sun.
    public class GainSunEffect : Effect
    {
        public int Amount;
    }

    // routed: target the lane entity.
    public class LaneCombatPreStartEffect : Effect
    {
    }

    // routed: target the losing player.
    public class LoseEffect : Effect
    {
    }

    // routed: target the conceding player.
    public class ConcedeEffect : Effect
    {
    }

    public class ExtraAttackEffect : Effect
    {
    }

    public class BuffEffect : Effect
    {
    }

    public class MoveCardToLanesEffect : Effect
    {
    }

    public class GrantAbilityEffect : Effect
    {
    }

    public class CreatedCardEffect : Effect
    {
    }

    public class DrawCardFromSubsetEffect : Effect
    {
    }

    public class ReturnToHandFromPlayEffect : Effect
    {
    }

    public class SlowEffect : Effect
    {
    }

    public class HealEffect : Effect
    {
        public int HealAmount;
    }

    public class RevealEffect : Effect
    {
    }

    public class FrenzyEffect : Effect
    {
    }
}
