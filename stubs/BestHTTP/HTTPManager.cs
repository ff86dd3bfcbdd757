// Stand-in for BestHTTP.HTTPManager: the game sends its requests through System.Net.Http and the engine's WWW, so BestHTTP holds no connections, cache or queue.
using BestHTTP.Statistics;

namespace BestHTTP
{
    public static class HTTPManager
    {
        public static GeneralStatistics GetGeneralStatistics(StatisticsQueryFlags queryFlags)
        {
            return new GeneralStatistics();
        }
    }
}
