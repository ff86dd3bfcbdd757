/*
 * Builds a QuestProcessor from a quest definition. It creates an increment getter from the
 * definition's incrementer, then one constraint per entry of the constraint map from that entry's
 * type and data list. The processor requires every one of these constraints to hold.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;
using BravoNor.Quests.QuestConstraints;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;

namespace BravoNor.Quests
{
    public class QuestProcessorFactory
    {
        [Inject]
        public QuestConstraintFactory ConstraintFactory { private get; set; }

        [Inject]
        public IHeroQuestProgressService QuestProgressService { private get; set; }

        [Inject]
        public QuestIncrementerFactory IncrementerFactory { private get; set; }

        public QuestProcessor CreateQuestProcessor(string questId, QuestDefinition quest)
        {
            QuestIncrementGetter incrementGetter = IncrementerFactory.CreateIncrementer(quest.Incrementer);

            QuestProcessor processor = new QuestProcessor(questId, incrementGetter, QuestProgressService);

            // Each type key yields one constraint carrying all data entries listed under it.
            foreach (var constraintEntry in quest.Constraints)
            {
                AddConstraint(constraintEntry.Key, constraintEntry.Value, processor);
            }

            return processor;
        }

        private void AddConstraint(QuestConstraintType constraintType,
            IEnumerable<QuestConstraintData> constraintList, QuestProcessor processor)
        {
            QuestConstraint constraint = ConstraintFactory.CreateConstraint(constraintType, constraintList);
            processor.AddConstraint(constraint);
        }
    }
}
