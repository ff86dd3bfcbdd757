/*
 * Clears PvE progress on every node, then saves the tracker so that the cleared state persists.
 */
using BravoNor.Application;
using BravoNor.Progression;

namespace BravoNor.PVE
{
	public class ClearPlayerProgressCommand : HeroesCommand
	{
		[Inject]
		public PvEProgressTracker PvEProgressTracker { private get; set; }

		public override void Execute()
		{
			PvEProgressTracker.ClearAllProgress();
			PvEProgressTracker.Save();
		}
	}
}
