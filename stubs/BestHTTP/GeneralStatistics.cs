// Stand-in for BestHTTP.Statistics.GeneralStatistics: the counts HTTPManager reports.
namespace BestHTTP.Statistics
{
    public struct GeneralStatistics
    {
        public int Connections;
        public int ActiveConnections;
        public int FreeConnections;
        public int RecycledConnections;
        public int RequestsInQueue;
        public int CacheEntityCount;
        public ulong CacheSize;
    }
}
