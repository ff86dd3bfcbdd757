using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
	public class SocialNameDisplayMediator:Mediator
	{
		public SocialNameDisplayMediator() { }

		[Inject]
		public SocialNameDisplayView View { private get; set; }

		[Inject]
		public SocialService SocialService { private get; set; }

		/// <summary>
		/// Runs once at registration, so a name chosen later is not shown until the mediator
		/// registers again.
		/// </summary>
		public override void OnRegister()
		{
			// Note, this mediator should only show up in the Pre-Game / Bug Report menu, we should be able to assume a login has already occurred

			View.SetNameText(SocialService.HasPersonaNameBeenSetByUser() ? 
				SocialService.GetPersonaNameSetByUser() : View.FallbackText);
		}
	}
}
