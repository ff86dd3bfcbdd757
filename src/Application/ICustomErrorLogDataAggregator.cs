/*
 * Gathers the extra key/value data for error logs into a single dictionary.
 */
using System.Collections.Generic;

namespace BravoNor.Application
{
    public interface ICustomErrorLogDataAggregator
    {
        Dictionary<string, string> GetCustomErrorLogData();
    }
}
