/*
 * Groups the three floats for one shake (time, magnitude and decay) into a struct that is copied
 * by value.
 */
namespace BravoNor.Common {
	public struct ShakeData
	{
		public float Time;
		public float Magnitude;
		public float Decay;
	}
}
