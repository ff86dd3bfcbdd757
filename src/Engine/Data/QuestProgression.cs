using System;
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// The saved progress of one quest: its data, the count of each event and its state.
    /// </summary>
    [Serializable]
    public class QuestProgression
    {
        /// <summary>
        /// The quest code names several states in more than one spelling; the spellings given as
        /// aliases are the same state. New (not yet seen) is the default.
        /// </summary>
        public enum ProgressionState
        {
            New,
            NotStarted = New,
            NOT_STARTED = New,
            Locked = New,
            LOCKED = New,
            InProgress,
            IN_PROGRESS = InProgress,
            Active = InProgress,
            Viewed = InProgress,
            Complete,
            COMPLETE = Complete,
            Completed = Complete,
            COMPLETED = Complete,
            GoalReached = Complete,
            GOAL_REACHED = Complete,
            REDEEMED,
            IS_CLOSED = REDEEMED,
            InProgressNewlyUnlocked,
            CompleteNewlyUnlocked,
            Rollover,
            Failed,
            TimedOut,
            Abandoned
        }

        public ClientQuestData QuestData;
        public List<QuestEventProgression> EventProgressions = new List<QuestEventProgression>();
        public ProgressionState State;
        public bool RewardDisplayed;
    }
}
