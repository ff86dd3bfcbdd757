using System.Collections.Generic;
using BravoNor.Engine;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.UI
{
	/// <summary>
	/// The deck header's hero picker: one icon per hero of the shown faction, each locked or
	/// unlocked. Taps are reported until user interaction is disabled.
	/// </summary>
	public class DeckHeaderHeroSelectionPanelView : MonoBehaviour
	{
		public enum HeroIconState
		{
			Locked,
			Unlocked
		}

		[System.NonSerialized]
		[HideInInspector]
		public Signal<string> OnHeroIconTapped = new Signal<string>();

		private readonly Dictionary<string, HeroIconState> IconStates = new Dictionary<string, HeroIconState>();
		private bool IsInteractable = true;

		public FactionType Faction { get; private set; }

		public void ConfigureViewForFaction(FactionType faction)
		{
			Faction = faction;
			IconStates.Clear();
			IsInteractable = true;
		}

		public void SetIconState(string heroId, HeroIconState state, bool immediate)
		{
			IconStates[heroId] = state;
		}

		public void DisableUserInteraction()
		{
			IsInteractable = false;
		}

		/// <summary>
		/// Linked from the UI. Only icons of the configured faction report a tap.
		/// </summary>
		public void HandleHeroIconTap(string heroId)
		{
			if (IsInteractable && IconStates.ContainsKey(heroId))
			{
				OnHeroIconTapped.Dispatch(heroId);
			}
		}
	}
}
