/*
 * Mediates the superpower stack screen. A card tap opens the card inspection overlay on all the
 * stack's cards, starting at the tapped index, and close pops the screen by name. Listeners are
 * added on register and removed on remove.
 */
using BravoNor.CardInspection;
using BravoNor.Common;
using strange.extensions.mediation.impl;

namespace BravoNor.UI
{
	public class SuperpowerStackViewMediator : Mediator
	{
		[Inject] public SuperpowerStackView View { private get; set; }
		[Inject] public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal { private get; set; }
		[Inject] public ScreenLoader ScreenLoader { private get; set; }

		public override void OnRegister()
		{
			View.CardTappedAtIndexSignal.AddListener(HandleCardTapped);
            View.CloseButtonTapped.AddListener(DismissScreen);
		}
		
		public override void OnRemove()
		{
			View.CardTappedAtIndexSignal.RemoveListener(HandleCardTapped);
			View.CloseButtonTapped.RemoveListener(DismissScreen);
		}

		private void HandleCardTapped(int index)
		{
			// The whole id list is sent, so the overlay can page through every card in the stack
			// and start on the tapped one.
			CardInspectionOverlayConfig config = new CardInspectionOverlayConfig
			{
				InitiallyViewedCardIndex = index,
				CardsToBeViewed = View.ViewData.CardIds
			};
			ShowCardInspectionOverlaySignal.Dispatch(config);
		}
		
		private void DismissScreen()
		{
			// This name has to match the one set in ShowSuperpowerStackScreenCommand, or nothing
			// is popped.
			ScreenLoader.PopScreenByName("SuperpowerStack");
		}
	}
}
