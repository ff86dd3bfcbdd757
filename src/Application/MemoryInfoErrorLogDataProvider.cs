using System.Collections.Generic;

namespace BravoNor.Application
{
    /// <summary>Custom error log data provider that adds "free memory" to error logs.</summary>
    public class MemoryInfoErrorLogDataProvider : ICustomErrorLogDataProvider
    {
        public MemoryInfoErrorLogDataProvider()
        {
        }

        /// <summary>
        /// Each call builds a fresh MemoryInfo, so the value is read at the moment the error is
        /// logged.
        /// </summary>
        public KeyValuePair<string, string>? GetCustomErrorLogData()
        {
            long freeMegabytes = new MemoryInfo().GetFreeMemoryBytes();
            // The value is a plain byte count, written as a decimal string.
            return new KeyValuePair<string, string>("Bytes Free", freeMegabytes.ToString());
        }
    }
}
