/*
 * Lists three shake strengths, valued Soft 0, Medium 1 and Hard 2.
 */
namespace BravoNor.Common {
	public enum ShakeScreenType
	{
		Soft,
		Medium,
		Hard
	}
}
