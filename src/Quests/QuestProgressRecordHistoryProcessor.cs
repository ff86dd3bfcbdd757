/*
 * Folds a list of quest progress records into one record per quest id. Each record not yet
 * consumed starts a new condensed copy. Later records with the same id are merged into it and
 * their indices marked consumed, so the outer loop skips them. The input list and its records are
 * left unchanged.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Quests
{
    public class QuestProgressRecordHistoryProcessor
    {
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// One record per quest, in the order the quests first appear.
        /// </summary>
        public List<QuestProgressRecord> GenerateCondensedRecordList(List<QuestProgressRecord> fullRecordList)
        {
            var condensedList = new List<QuestProgressRecord>();
            // Indices already merged into an earlier quest's record; without this set, each later
            // record of a quest would start its own duplicate entry.
            var consumedRecordIndices = new HashSet<int>();
            for (int i = 0; i < fullRecordList.Count; i++)
            {
                if (!consumedRecordIndices.Contains(i))
                {
                    CondenseMatchingRecords(fullRecordList, i, condensedList, consumedRecordIndices);
                }
            }
            return condensedList;
        }

        private void CondenseMatchingRecords(List<QuestProgressRecord> fullRecordList, int firstRecordIndex, List<QuestProgressRecord> condensedList, HashSet<int> consumedRecordIndices)
        {
            QuestProgressRecord first = fullRecordList[firstRecordIndex];
            // A fresh copy, so merging never alters the input records. Hero id, required total and
            // reward come only from the first record of the quest.
            QuestProgressRecord condensed = new QuestProgressRecord
            {
                QuestId = first.QuestId,
                HeroIdIfHeroQuest = first.HeroIdIfHeroQuest,
                InitialState = first.InitialState,
                FinalState = first.FinalState,
                InitialProgressAmount = first.InitialProgressAmount,
                FinalProgressAmount = first.FinalProgressAmount,
                TotalProgressRequiredToComplete = first.TotalProgressRequiredToComplete,
                QuestReward = first.QuestReward
            };

            // Scans every later record, not only adjacent ones: A 0→2, B 0→1, A 2→5 condenses to A
            // 0→5 and B 0→1. Each starting record rescans the rest of the list.
            for (int i = firstRecordIndex + 1; i < fullRecordList.Count; i++)
            {
                if (consumedRecordIndices.Contains(i))
                {
                    continue;
                }
                QuestProgressRecord next = fullRecordList[i];
                if (!RecordsMatch(condensed, next))
                {
                    continue;
                }
                MergeSecondIntoFirst(condensed, next);
                consumedRecordIndices.Add(i);
            }
            condensedList.Add(condensed);
        }

        private bool RecordsMatch(QuestProgressRecord first, QuestProgressRecord second)
        {
            // Only the quest id is compared, so records with the same quest id but different hero
            // ids merge.
            return first.QuestId == second.QuestId;
        }

        private void MergeSecondIntoFirst(QuestProgressRecord emittedRecord, QuestProgressRecord nextRecord)
        {
            // A gap between the running final progress and the next record's initial progress is
            // only logged, and the merge goes ahead. Initial state and amount always stay those of
            // the first record.
            if (emittedRecord.FinalProgressAmount != nextRecord.InitialProgressAmount)
            {
                ChannelLogger.LogWarning("QUESTS",
                    "QuestProgressRecordHistoryProcessor.MergeSecondIntoFirst, first record final state does not match next record initial state! First.FinalProgress: "
                    + emittedRecord.FinalProgressAmount + " -> Second.InitialProgress: " + nextRecord.InitialProgressAmount);
            }
            // Final values are overwritten by each later match, so the last record of the quest
            // supplies them.
            emittedRecord.FinalProgressAmount = nextRecord.FinalProgressAmount;
            emittedRecord.FinalState = nextRecord.FinalState;
        }
    }
}
