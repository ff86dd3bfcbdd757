/*
 * Contract for reading the process's resident memory usage as a long.
 */
namespace BravoNor.Cheats
{
	public interface CheatPerformanceMemory
	{
		long GetResidentMemoryUsage();
	}
}
