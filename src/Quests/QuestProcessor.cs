/*
 * Tracks progress for one quest. Each effect given to ProcessEffect is tested against all
 * constraints. Only if every one is met is the increment for that effect recorded with the
 * progress service under the quest's id.
 */
using System.Collections.Generic;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Quests.QuestConstraints;

namespace BravoNor.Quests
{
    public class QuestProcessor
    {
        private readonly string QuestId;

        private readonly QuestIncrementGetter IncrementGetter;

        private readonly List<QuestConstraint> Constraints;
        private readonly IHeroQuestProgressService ProgressService;

        public QuestProcessor(string questId, QuestIncrementGetter incrementGetter, IHeroQuestProgressService progressService)
        {
            QuestId = questId;
            IncrementGetter = incrementGetter;
            ProgressService = progressService;
            Constraints = new List<QuestConstraint>();
        }

        public void AddConstraint(QuestConstraint constraint)
        {
            Constraints.Add(constraint);
        }

        public void ProcessEffect(Effect effect)
        {
            bool shouldMarkProgress = ShouldMarkProgress(effect);
            if (shouldMarkProgress)
            {
                RecordProgress(effect);
            }
        }

        /// <summary>
        /// Stops at the first unmet constraint; a processor with no constraints accepts every
        /// effect.
        /// </summary>
        private bool ShouldMarkProgress(Effect effect)
        {
            foreach (QuestConstraint constraint in Constraints)
            {
                bool isMet = constraint.IsMet(effect);

                if (!isMet)
                {
                    return false;
                }
            }

            return true;
        }

        private void RecordProgress(Effect effect)
        {
            // The amount comes from the increment getter and is passed unchanged to the progress
            // service.
            int incrementAmount = IncrementGetter.GetIncrement(effect);
            ProgressService.RecordProgress(QuestId, incrementAmount);
        }
    }
}
