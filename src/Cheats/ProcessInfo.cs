/*
 * Holds a process id with current and previous CPU usage values; the previous value starts at zero
 * until something assigns it.
 */
namespace BravoNor.Cheats
{
    public class ProcessInfo
    {
        public ProcessInfo(int id, double cpuUsage)
        {
            ProcessId = id;
            CpuUsage = cpuUsage;
            OldCpuUsage = 0;
        }

        public double CpuUsage { get; set; }
        public double OldCpuUsage { get; set; }
        public int ProcessId { get; set; }
    }
}
