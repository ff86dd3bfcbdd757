/*
 * Keeps one in-memory QuestProgress that can be replaced or reset to a new empty instance. The
 * delta holder adds NeedsSync, which reports whether any recorded event progress is above zero.
 */
using BravoNor.Engine.Data;
using static BravoNor.Engine.Data.QuestProgression;

namespace BravoNor.Quests
{
    public class QuestProgressHolderImpl : QuestProgressHolder
    {
        /// <summary>
        /// Null until ClearProgress or SetProgress is called.
        /// </summary>
        private QuestProgress Progress;

        public virtual void ClearProgress()
        {
            Progress = new QuestProgress();
        }

        public virtual QuestProgress GetProgress()
        {
            return Progress;
        }

        public void SetProgress(QuestProgress progress)
        {
            this.Progress = progress;
        }
    }

    public class QuestProgressDeltaHolderImpl : QuestProgressHolderImpl, QuestProgressHolder, QuestProgressDeltaHolder
    {
        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }

        /// <summary>
        /// Returns true if any quest has an event progression above zero, skipping feature unlock
        /// quests and quests with null event progressions. For example, event progress values 0 and
        /// 2 give true, and all zeros give false. Progress must already be set, since GetProgress's
        /// result is read without a null check.
        /// </summary>
        public virtual bool NeedsSync()
        {
            QuestProgress progress = GetProgress();
            for (int i = 0; i < progress.Progression.Count; ++i)
            {
                QuestProgression questProgression = progress.Progression[i];

                if (questProgression.EventProgressions == null)
                {
                    continue;
                }

                if (QuestDefinitionUtils.IsFeatureUnlockQuest(questProgression.QuestData.Id))
                {
                    continue;
                }

                for (int j = 0; j < questProgression.EventProgressions.Count; ++j)
                {
                    if (questProgression.EventProgressions[j].Progress > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
