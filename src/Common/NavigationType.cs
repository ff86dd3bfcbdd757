/*
 * Distinguishes two headquarters destinations; ZombieHq is 0 and is therefore the default.
 */
namespace BravoNor.Common {
	public enum NavigationType
	{
		ZombieHq,
		PlantHq
	}
}
