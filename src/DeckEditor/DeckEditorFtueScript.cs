/*
 * Holds a deck editor tutorial's hero, its starting and added cards, and its ordered steps.
 * GetInstance clones the script and every step, so state that steps store during a run stays off
 * the shared assets.
 */
using System.Collections.Generic;
using BravoNor.Game;
using UnityEngine;

namespace BravoNor.DeckEditor
{
	public class DeckEditorFtueScript : ScriptableObject
	{
		public string HeroId;

		public CardEntryGroup CardsInDeck = new CardEntryGroup();
		public CardEntryGroup CardsToAdd = new CardEntryGroup();
		public List<DeckEditorFtueStep> Steps = new List<DeckEditorFtueStep>();

		public DeckEditorFtueScript GetInstance()
		{
			var result = Instantiate(this);
			for (var i = 0; i < Steps.Count; i++)
			{
				// Instantiate(this) leaves the cloned list pointing at the original step assets,
				// so each entry is replaced with its own clone.
				result.Steps[i] = Instantiate(Steps[i]);
			}


			return result;
		}
	}
}
