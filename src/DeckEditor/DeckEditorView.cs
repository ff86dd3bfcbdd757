/*
 * Deck editor screen view that holds the header panels, the audio event names for card moves and
 * the flying card animation settings. GetAudioEventForMove picks a sound from the move direction
 * and the card's new count in the deck.
 */
using System.Linq;
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.DeckEditor
{
	public class DeckEditorView : CardScreenView
	{
        public DeckHeaderPanelView DeckHeaderPanelView;
        public DeckHeaderDeckInfoBarView DeckHeaderDeckInfoBarView;

        public string AddFirstAudioEvent;
		public string AddSecondAudioEvent;
		public string AddThirdAudioEvent;
		public string AddFourthAudioEvent;
		public string AddFailedOutOfCardsAudioEvent;
		public string AddFailedTooManyInStackAudioEvent;
		public string AddFailedTooManyInDeckAudioEvent;
		public string RemoveFirstAudioEvent;
		public string RemoveSecondAudioEvent;
		public string RemoveThirdAudioEvent;
		public string RemoveFourthAudioEvent;
		
		/// <summary>
		/// These settings match the flight time, fade-out and tween parameters of
		/// DeckEditorFlyingCardStarter.StartFlight.
		/// </summary>
		public bool DoCardFlyingAnim;
		public float CardFlyingTime;
		public float CardFlyingFadeOutTime;
		public LeanTweenType CardFlyingTweenType;

        public void SetupForHeroSelectedMode(string heroId, Sprite superpowerCardSprite)
        {
            DeckHeaderPanelView.ConfigureHeroSelectedPanelFor(heroId, superpowerCardSprite);
            DeckHeaderPanelView.SnapToHeroSelectedPanel();
        }

		/// <summary>
		/// Any target other than Deck is treated as a removal. Adding with a new count of 2 gives
		/// AddSecondAudioEvent, and 5 gives AddFourthAudioEvent; removing to a new count of 0 gives
		/// RemoveFirstAudioEvent, and 3 gives RemoveFourthAudioEvent. Counts outside the listed
		/// cases, including negative ones, use the fourth event.
		/// </summary>
		public string GetAudioEventForMove(CardLocation targetLocation, int newCountInDeck)
		{
			if (targetLocation == CardLocation.Deck)
			{
				switch (newCountInDeck)
				{
					case 1:
						return AddFirstAudioEvent;
					case 2:
						return AddSecondAudioEvent;
					case 3:
						return AddThirdAudioEvent;
					default:
						return AddFourthAudioEvent;
				}
			}
			//Removing from deck
			switch (newCountInDeck)
			{
				//aka, they started out with 1 card in their deck, and just removed it
				case 0:
					return RemoveFirstAudioEvent;
				case 1:
					return RemoveSecondAudioEvent;
				case 2:
					return RemoveThirdAudioEvent;
				default:
					return RemoveFourthAudioEvent;
			}
		}
	}
}
