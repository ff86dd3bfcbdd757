/*
 * Rotates a list in place so that a chosen element comes first, keeping the others in cyclic
 * order.
 */
using System.Collections.Generic;

namespace BravoNor.Common
{
	public abstract class ListUtils
	{
		public static void CycleElementToFrontOfList<T>(List<T> list, T firstElement)
		{
			List<T> copy = new List<T>(list.Count);
			copy.AddRange(list);

			int indexOfFirstElement = list.FindIndex(t => t.Equals(firstElement));
			for (int idx = 0; idx < list.Count; idx++)
			{
				// For [a,b,c,d] with c first, index 2 gives reads at 2,3,0,1 and produces
				// [c,d,a,b]. The element must be present in the list.
				int readIndex = (indexOfFirstElement + idx) % list.Count;
				list[idx] = copy[readIndex];
			}
		}
	}
}
