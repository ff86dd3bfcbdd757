/*
 * Counts wins and losses for each pair of progression id and node index, and offers clearing,
 * saving and a dump to the log.
 */
namespace BravoNor.Progression
{
    public interface PvEProgressTracker
    {
        void RecordWin(int progressionId, int nodeIndex);

        void RecordLoss(int progressionId, int nodeIndex);

        int GetWins(int progressionId, int nodeIndex);

        int GetLosses(int progressionId, int nodeIndex);

        /// <summary>
        /// Clears every pair at once, while the next method clears a single pair.
        /// </summary>
        void ClearAllProgress();
        
        void ClearProgressForProgressionNode(int progressionId, int nodeIndex);

        void Save();

        void DumpProgressToLog();
    }
}
