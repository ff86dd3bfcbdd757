/*
 * Tracks one batch of card view loads. It counts the loads still outstanding and stores each
 * finished view by index. When the count reaches zero it invokes the callback with the filled
 * dictionary. Cancel stops every load still registered and empties both maps.
 */
using System.Collections.Generic;
using BravoNor.Game;
using System;
using BravoNor.Common;

namespace BravoNor.HeroSelect
{
	public class HeroRewardChoiceScreenCardViewFactoryRequest
	{
		private readonly Dictionary<int, CardView> CardViews;
		private readonly Action<Dictionary<int, CardView>> OnFinished;
		private readonly Dictionary<int, ResourceLoadRequest> ActiveRequests;
		private int OutstandingLoadRequests;
		
		public HeroRewardChoiceScreenCardViewFactoryRequest(int count, Action<Dictionary<int, CardView>> onFinished)
		{
			OnFinished = onFinished;
			CardViews = new Dictionary<int, CardView>(count);
			ActiveRequests = new Dictionary<int, ResourceLoadRequest>();
			OutstandingLoadRequests = count;
		}

		public void AddActiveRequest(int requestIndex, ResourceLoadRequest request)
		{
			ActiveRequests.Add(requestIndex, request);
		}

		public void Cancel()
		{
			foreach (var request in ActiveRequests.Values)
			{
				request.Cancel();
			}
			Clear();
		}

		public void OnCardViewAvailable(int requestIndex, CardView cardView)
		{
			CardViews[requestIndex] = cardView;
			if (ActiveRequests.ContainsKey(requestIndex))
			{
				ActiveRequests.Remove(requestIndex);
			}
			OnRequestComplete();
		}

		public void OnRequestComplete()
		{
			// With a count of 3, the third call brings it to 0 and fires OnFinished once; any
			// further calls push it below zero and fire nothing.
			OutstandingLoadRequests--;
			if (OutstandingLoadRequests == 0)
			{
				OnFinished.Invoke(CardViews);
			}
		}

		private void Clear()
		{
			CardViews.Clear();
			ActiveRequests.Clear();
		}
	}
}
