/*
 * Clears the injected node's PvE progress, keyed by its progression id and node index, then saves
 * the tracker so the change persists.
 */
using BravoNor.Application;
using BravoNor.Progression;

namespace BravoNor.PVE
{
	public class ClearProgressionNodeProgressCommand : HeroesCommand
	{
		[Inject]
		public ProgressionNode Node { private get; set; }

		[Inject]
		public PvEProgressTracker PvEProgressTracker { private get; set; }

		public override void Execute()
		{
			PvEProgressTracker.ClearProgressForProgressionNode(Node.ProgressionId, Node.NodeIndex);
			PvEProgressTracker.Save();
		}
	}
}
