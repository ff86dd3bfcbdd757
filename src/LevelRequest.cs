/*
 * Pairs a level name with a signal whose listeners receive the LevelRequest itself.
 */
using BravoNor.Common;

namespace BravoNor
{
	public class LevelRequest
	{
		public string LevelName;

		public readonly strange.extensions.signal.impl.Signal<LevelRequest> CompleteSignal = new strange.extensions.signal.impl.Signal<LevelRequest>();
	}
}
