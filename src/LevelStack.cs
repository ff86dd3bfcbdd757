/*
 * Holds a stack of level id strings; the readonly field still allows pushes and pops.
 */
using System.Collections.Generic;

namespace BravoNor
{
	public class LevelStack
	{
		public readonly Stack<string> LevelIdStack = new Stack<string>();
	}
}
