using BravoNor.Application;

namespace BravoNor.Identity
{
	/// <summary>
	/// Deletes the stored identity and announces the identity change, which restarts the game.
	/// </summary>
	public class ResetCurrentUserCommand : HeroesCommand
	{
		[Inject]
		public UnityEditorIdentityPersister IdentityPersister { private get; set; }

		[Inject]
		public IdentityChangedSignal IdentityChangedSignal { private get; set; }

		public override void Execute()
		{
			IdentityPersister.Delete();
			IdentityChangedSignal.Dispatch();
		}
	}
}
