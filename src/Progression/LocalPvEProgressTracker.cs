/*
 * Counts wins and losses per progression node in two dictionaries of ProgressionData, keyed by
 * progression id and node index. The data is loaded from the persister on first access and then
 * kept in memory. Every change, clearing included, stays in memory until Save writes it back.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Data;

namespace BravoNor.Progression
{
    /// <summary>
    /// Keeps the PvE node results in the player's local ProgressionData, read on first use.
    /// </summary>
    public class LocalPvEProgressTracker : PvEProgressTracker
    {
        [Inject]
        public LocalPvEProgressPersister Persister { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        /// <summary>
        /// Null until Data is first read.
        /// </summary>
        private ProgressionData DataField;

        private ProgressionData Data
        {
            // Loads once; later reads use the cached object, so the store is not read again.
            get { return DataField ?? (DataField = Persister.LoadOrCreate()); }
        }

        public void RecordWin(int progressionId, int nodeIndex)
        {
            Add(Data.Wins, progressionId, nodeIndex);
        }

        public void RecordLoss(int progressionId, int nodeIndex)
        {
            Add(Data.Losses, progressionId, nodeIndex);
        }

        public int GetWins(int progressionId, int nodeIndex)
        {
            return Get(Data.Wins, progressionId, nodeIndex);
        }

        public int GetLosses(int progressionId, int nodeIndex)
        {
            return Get(Data.Losses, progressionId, nodeIndex);
        }

        public void ClearAllProgress()
        {
            Data.Wins.Clear();
            // Clears only the in-memory counts; Save is needed to keep the change.
            Data.Losses.Clear();
        }

        public void ClearProgressForProgressionNode(int progressionId, int nodeIndex)
        {
            // Removing a node that was never recorded does nothing.
            Data.Wins.Remove(Key(progressionId, nodeIndex));
            Data.Losses.Remove(Key(progressionId, nodeIndex));
        }

        public void Save()
        {
            Persister.Write(Data);
        }

        public void DumpProgressToLog()
        {
            foreach (KeyValuePair<string, int> wins in Data.Wins)
            {
                Logger.LogDebug("PVE", $"Node {wins.Key}: {wins.Value} wins");
            }
            foreach (KeyValuePair<string, int> losses in Data.Losses)
            {
                Logger.LogDebug("PVE", $"Node {losses.Key}: {losses.Value} losses");
            }
        }

        private static void Add(Dictionary<string, int> counts, int progressionId, int nodeIndex)
        {
            // A missing key counts from 0, so the first win of a node stores 1.
            counts[Key(progressionId, nodeIndex)] = Get(counts, progressionId, nodeIndex) + 1;
        }

        private static int Get(Dictionary<string, int> counts, int progressionId, int nodeIndex)
        {
            int count;
            // Unrecorded nodes give 0 rather than throwing.
            return counts.TryGetValue(Key(progressionId, nodeIndex), out count) ? count : 0;
        }

        private static string Key(int progressionId, int nodeIndex)
        {
            // Progression 3, node 12 gives "3_12"; the logs show keys in this form.
            return progressionId + "_" + nodeIndex;
        }
    }
}
