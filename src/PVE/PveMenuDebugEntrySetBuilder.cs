/*
 * Adds two fixed entries to a debug menu set, plus one clear entry for each progression node.
 * Every entry path is a slash-separated string that starts with PVE.
 */
using BravoNor.Progression;
using BravoNor.Utilities;

namespace BravoNor.PVE
{
	/// <summary>
	/// Opens the debug map of PvE nodes and clears PvE progress, all of it or one node's.
	/// </summary>
	public class PveMenuDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		[Inject]
		public ShowDebugPVESignal ShowDebugPVESignal { private get; set; }

		[Inject]
		public ClearPlayerProgressSignal ClearPlayerProgressSignal { private get; set; }

		[Inject]
		public ClearProgressionNodeProgressSignal ClearProgressionNodeProgressSignal { private get; set; }

		[Inject]
		public ProgressionUtility ProgressionUtility { private get; set; }

		public void AddEntries(DebugMenuEntrySet entrySet)
		{
			entrySet.AddActionEntry("PVE/Debug PVE Map", ShowDebugPVESignal.Dispatch);
			entrySet.AddActionEntry("PVE/Clear All Progress", ClearPlayerProgressSignal.Dispatch);
			// Nodes are read once, when the entries are built, so a node that appears later gets
			// no clear entry.
			foreach (ProgressionNode node in ProgressionUtility.GetAllProgressionNodes())
			{
				// Captured by the entry's lambda, so each entry clears its own node.
				ProgressionNode clearedNode = node;
				entrySet.AddActionEntry("PVE/Clear Node Progress/" + node.ProgressionName + "/" + node.NodeId,
					() => ClearProgressionNodeProgressSignal.Dispatch(clearedNode));
			}
		}
	}
}
