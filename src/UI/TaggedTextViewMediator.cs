/*
 * Resolves a tagged text view's text. Keys are translated through the localization mapper, and the
 * tagged result is converted into the string the view displays. Text set before registration is
 * applied once from the view's pending state.
 */
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.UI
{
	public class TaggedTextViewMediator : Mediator
	{
		[Inject] public TaggedTextView View { private get; set; }
		[Inject] public InlineTextTagConverter InlineTextTagConverter { private get; set; }
		[Inject] public LocalizationMapper LocalizationMapper { private get; set; }

		public override void OnRegister()
		{
			View.OnLocalizationKeySet.AddListener(HandleSetTextFromLocalizationKey);
			View.OnTaggedTextSet.AddListener(HandleSetTextFromTaggedText);

			// Runs after the listeners are added, so text set before this point is applied here
			// and later text arrives through the signals.
			ResolvePendingText();
		}

		private void ResolvePendingText()
		{
			if (View.HasPendingText())
			{
				if (View.IsPendingTextLocalizationKey())
				{
					HandleSetTextFromLocalizationKey(View.GetPendingText());
				}
				else
				{
					HandleSetTextFromTaggedText(View.GetPendingText());	
				}
				
				// Clearing stops the same pending text from being applied again by a later
				// ResolvePendingText call.
				View.ClearPendingText();
			}
		}
		
		private void HandleSetTextFromLocalizationKey(string key)
		{
			// Translated text goes through the same conversion as raw tagged text.
			string taggedText = LocalizationMapper.TranslateString(key);
			HandleSetTextFromTaggedText(taggedText);
		}

		private void HandleSetTextFromTaggedText(string taggedText)
		{
			string text = InlineTextTagConverter.Convert(taggedText);
			View.SetTextDirect(text);
		}
	}
}
