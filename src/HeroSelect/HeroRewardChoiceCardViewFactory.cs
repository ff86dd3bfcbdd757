/*
 * Creates card views for a list of card ids asynchronously and reports them together once all have
 * loaded, keyed by each card's position in the list. Only one batch is tracked at a time, and
 * starting a new one cancels the previous batch. Each finished view is parented to the attach
 * point from the latest call and then counted by the batch request.
 */
using System.Collections.Generic;
using strange.framework.api;
using UnityEngine;
using BravoNor.Game;
using BravoNor.Common;
using System;

namespace BravoNor.HeroSelect
{
	public class HeroRewardChoiceCardViewFactory 
	{
		[Inject]
		public CardViewFactory CardViewFactory { private get; set; }
		
		private HeroRewardChoiceScreenCardViewFactoryRequest ActiveRequest;
		private GameObject InitialAttachPoint;
		
		private readonly CardViewConfiguration CardViewConfig = new CardViewConfiguration
		{
			Frame = true,
			InHandSprite = true
		};
		
		public void CreateCardViews(List<int> cards, Action<Dictionary<int, CardView>> onFinished, GameObject initialAttachPoint)
		{
			CancelActiveRequest();
			
			InitialAttachPoint = initialAttachPoint;

			// An empty list finishes at once with an empty dictionary and leaves no active
			// request.
			if (cards.Count == 0)
			{
				onFinished.Invoke(new Dictionary<int, CardView>());
				return;
			}
			
			ActiveRequest = new HeroRewardChoiceScreenCardViewFactoryRequest(cards.Count, onFinished);
				
			for (int cardIndex = 0; cardIndex < cards.Count; cardIndex++)
			{
				// Views are keyed by index rather than id, so duplicates stay distinct: ids [7, 7,
				// 9] yield keys 0, 1 and 2.
				var cardRequest = new HeroRewardChoiceScreenCardViewConfig
				{
					CardId = cards[cardIndex],
					CardIndex = cardIndex
				};
				
				StartRequest(cardRequest);
			}
		}

		private void StartRequest(HeroRewardChoiceScreenCardViewConfig cardRequest)
		{
			StartCardLoadRequest(cardRequest);
		}

		public void CancelActiveRequest()
		{
			if (ActiveRequest != null)
			{
				ActiveRequest.Cancel();
				ActiveRequest = null;
			}
		}

		private void StartCardLoadRequest(HeroRewardChoiceScreenCardViewConfig cardRequest)
		{
			var cardLoadRequest = CardViewFactory.CreateCardAsync(cardRequest.CardId, CardViewConfig,
				cardView => { HandleCardLoadRequestComplete(cardRequest, cardView); });
			
			ActiveRequest.AddActiveRequest(cardRequest.CardIndex, cardLoadRequest);
		}

		private void HandleCardLoadRequestComplete(HeroRewardChoiceScreenCardViewConfig cardRequest, CardView cardView)
		{
			// worldPositionStays is false, so the view keeps its local transform values under the
			// new parent.
			cardView.GetGameObject().transform.SetParent(InitialAttachPoint.transform, false);
			
			ActiveRequest.OnCardViewAvailable(cardRequest.CardIndex, cardView);
		}
	}
}
