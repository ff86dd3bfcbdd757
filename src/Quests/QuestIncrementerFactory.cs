/*
 * Maps a QuestIncrementType to the getter that measures progress from an effect, and gives the
 * SunSpent getter the injected EntityModel.
 */
using BravoNor.Engine;

namespace BravoNor.Quests
{
    public class QuestIncrementerFactory
    {
        [Inject]
        public EntityModel EntityModel { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }
        public QuestIncrementGetter CreateIncrementer(QuestIncrementType type)
        {
            switch (type)
            {
                case QuestIncrementType.SingleEvent:
                    return new SingleIncrement();
                case QuestIncrementType.DamageDone:
                    return new DamageIncrement();
                case QuestIncrementType.SunSpent:
                    return new SunCostIncrement(EntityModel);
                case QuestIncrementType.HealAmount:
                    return new HealingDoneIncrement();
                case QuestIncrementType.SunGained:
                    return new SunGainedIncrement();
                // Any type without a case, AmtCrafted included, logs an error tagged QUESTS and
                // receives a NullIncrementer, so progress adds 0 instead of throwing.
                default:
                    Logger.LogError("QUESTS", "Missing incrementer for " + type);
                    return new NullIncrementer();
            }
        }
    }
}
