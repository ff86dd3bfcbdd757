/*
 * Turns a quest constraint type and its data entries into a QuestConstraint. Source, Target and
 * EffectEntitySource share one entity query class, each with an entity provider chosen by type.
 * Trigger and GameState get their own classes. An unmapped type is logged and replaced by a
 * NullQuestConstraint, so callers always get a non-null constraint.
 */
using System.Collections.Generic;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Quests.QuestConstraints;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;

namespace BravoNor.Quests
{
    public class QuestConstraintFactory
    {
        [Inject]
        public EntityGetterFactory EntityGetterFactory { get; set; }

        [Inject]
        public InstanceManager Instances { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public IInjectionBinder Binder { private get; set; }

        /// <summary>
        /// Adds every data entry in the order enumerated; an empty sequence yields a constraint
        /// with no data added.
        /// </summary>
        public QuestConstraint CreateConstraint(QuestConstraintType type,
            IEnumerable<QuestConstraintData> constraintDataList)
        {
            QuestConstraint constraint = CreateConstraint(type);
            foreach (var constraintData in constraintDataList)
            {
                constraint.AddConstraintData(constraintData);
            }

            return constraint;
        }

        private QuestConstraint CreateConstraint(QuestConstraintType type)
        {
            QuestConstraint constraint;
            switch (type)
            {
                case QuestConstraintType.Source:
                case QuestConstraintType.Target:
                case QuestConstraintType.EffectEntitySource:
                    constraint = CreateEntityQueryConstraint(type);
                    break;
                case QuestConstraintType.Trigger:
                    constraint = new EffectConstraint();
                    break;
                case QuestConstraintType.GameState:
                    constraint = new GameStateConstraint(Binder);
                    break;
                // Logs on the QUESTS channel instead of throwing, so one unmapped type does not
                // stop the processor from being built.
                default:
                    Logger.LogError("QUESTS", "No constraint mapped for " + type);
                    constraint = new NullQuestConstraint();
                    break;
            }

            return constraint;
        }

        private QuestConstraint CreateEntityQueryConstraint(QuestConstraintType constraintType)
        {
            // The provider, looked up by constraint type, selects which entity the query examines;
            // the injected instance manager is passed to every such constraint.
            ContextEntityProvider getter = EntityGetterFactory.GetProvider(constraintType);
            EntityQueryConstraint constraint = new EntityQueryConstraint(getter, Instances);
            return constraint;
        }
    }
}
