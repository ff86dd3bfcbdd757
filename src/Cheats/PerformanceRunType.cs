/*
 * Lists performance run modes; None is 0 and is therefore the default value.
 */
namespace BravoNor.Cheats {
	public enum PerformanceRunType
	{
		None,
		All,
		Fps,
		Memory
	}
}
