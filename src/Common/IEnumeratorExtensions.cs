using System.Collections;

// Static-class built-in "extensions" for maximum ease.
namespace BravoNor.Common
{
	public static class IEnumeratorExtensions
	{
		/// <summary>
		/// Wraps a coroutine enumerator in a CoroutineMethod so it can be passed where that type is
		/// expected.
		/// </summary>
		public static CoroutineMethod ToCoroutineMethod(this IEnumerator coroutine)
		{
			return new CoroutineMethod(coroutine);
		}
	}
}
