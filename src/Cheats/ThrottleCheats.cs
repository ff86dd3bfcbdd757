/*
 * Names three throttle cheat targets, valued 0 to 2 in the order declared.
 */
namespace BravoNor.Cheats {
	public enum ThrottleCheats
	{
		GatsDraper,
		Copernicus,
		Social
	}
}
