using System.IO;

namespace BravoNor.Application
{
    /// <summary>
    /// Reads the memory the system still has available, from /proc/meminfo where it exists.
    /// </summary>
    public class MemoryInfo
    {
        private const string MEMINFO_PATH = "/proc/meminfo";
        private const string AVAILABLE_ENTRY = "MemAvailable:";

        /// <summary>
        /// Returns -1 when the platform does not tell.
        /// </summary>
        public long GetFreeMemoryBytes()
        {
            if (!File.Exists(MEMINFO_PATH))
            {
                return -1;
            }
            foreach (string line in File.ReadAllLines(MEMINFO_PATH))
            {
                if (line.StartsWith(AVAILABLE_ENTRY))
                {
                    string[] parts = line.Substring(AVAILABLE_ENTRY.Length).Trim().Split(' ');
                    long kiloBytes;
                    if (long.TryParse(parts[0], out kiloBytes))
                    {
                        return kiloBytes * 1024;
                    }
                }
            }
            return -1;
        }
    }
}
