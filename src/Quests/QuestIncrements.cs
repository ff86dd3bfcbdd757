/*
 * Implements the increment getters: each returns either a fixed 0 or 1, or an amount read from the
 * effect after casting it to the effect type that getter expects.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Quests
{
    public class NullIncrementer : QuestIncrementGetter
    {
        public int GetIncrement(Effect effect) => 0;
    }

    public class SingleIncrement : QuestIncrementGetter
    {
        public int GetIncrement(Effect effect)
        {
            return 1;
        }
    }

    public class DamageIncrement: QuestIncrementGetter
    {
        public int GetIncrement(Effect effect)
        {
            // Throws InvalidCastException for anything but a DamageEffect; the heal and sun-gained
            // getters have the same requirement for their own effect types.
            return ((DamageEffect)effect).DamageAmount;
        }
    }

    public class HealingDoneIncrement : QuestIncrementGetter
    {
        public int GetIncrement(Effect effect)
        {
            return ((HealEffect)effect).HealAmount;
        }
    }

    public class SunGainedIncrement : QuestIncrementGetter
    {
        public int GetIncrement(Effect effect)
        {
            return ((GainSunEffect)effect).Amount;
        }
    }

    public class SunCostIncrement: QuestIncrementGetter
    {
        private readonly EntityModel Model;
        /// <summary>
        /// Created once per getter and reused on every call.
        /// </summary>
        private readonly SunCostCalculator Calculator;

        public SunCostIncrement(EntityModel model)
        {
            Model = model;
            Calculator = new SunCostCalculator();
        }

        /// <summary>
        /// Looks up the effect's target entity and returns its calculated sun cost; a missing
        /// entity counts as 0 rather than causing a failure.
        /// </summary>
        public int GetIncrement(Effect effect)
        {
            var card = Model.GetEntityById(effect.TargetId);
            if (card == null)
            {
                return 0;
            }

            var cost = card.GetComponent<Engine.Components.SunCost>();
            return Calculator.CalculateSunCost(cost);
        }
    }
}
