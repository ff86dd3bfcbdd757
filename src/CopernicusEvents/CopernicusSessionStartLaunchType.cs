/*
 * Lists six launch kinds, from Standard (0) through LocalNote (5).
 */
namespace BravoNor.CopernicusEvents {
	public enum CopernicusSessionStartLaunchType
	{
		Standard,
		Upgrade,
		Install,
		Foreground,
		PushNote,
		LocalNote
	}
}
