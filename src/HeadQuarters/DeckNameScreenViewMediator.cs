/*
 * Lets the player rename the deck chosen in the selection data. On registration it looks up that
 * deck and puts its name in the input field. On dismiss it writes the field back, saves only when
 * the text differs, and then pops the screen.
 */
using strange.extensions.mediation.impl;
using BravoNor.HeroSelect;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Engine.Data;
using BravoNor.Decks;

namespace BravoNor.HeadQuarters
{
	public class DeckNameScreenViewMediator : Mediator
	{
		[Inject]
		public DeckNameScreenView View { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public GameConfig GameConfig { private get; set; }

		[Inject]
		public PlayerDeckProvider PlayerDeckProvider { private get; set; }

		private PlayerDeck PlayerDeck;

		public override void OnRegister()
		{
			base.OnRegister();
			View.OnDismissSignal.AddListener(OnDismiss);

			PlayerDeck = PlayerDeckProvider.FindDeckById(GameConfig.PlayerSelectionData.DeckId);
			View.NameInput.text = PlayerDeck.Name;
		}

		private void OnDismiss()
		{
			// Compared before the assignment below, because after it the two values would always
			// match.
			var changes = PlayerDeck.Name != View.NameInput.text;
			PlayerDeck.Name = View.NameInput.text;

			if (changes)
			{
				PlayerDeckProvider.MarkDeckAsModified(PlayerDeck.Id);
				PlayerDeckProvider.PersistChanges();
			}

			ScreenLoader.PopScreen();
		}

		public override void OnRemove()
		{
			View.OnDismissSignal.RemoveListener(OnDismiss);
			base.OnRemove();
		}
	}
}
