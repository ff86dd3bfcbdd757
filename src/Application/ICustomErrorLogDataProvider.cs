using System.Collections.Generic;

namespace BravoNor.Application
{
    /// <summary>
    /// One extra key/value pair for error logs, or null when there is nothing to add.
    /// </summary>
    public interface ICustomErrorLogDataProvider
    {
        KeyValuePair<string, string>? GetCustomErrorLogData();
    }
}
