/*
 * When it registers, it fills the hero description overlay from the view's HeroConfig: the
 * translated description text, the hero's first color on the left side and second on the right,
 * and the hero's small icon. Dismissing pops the top screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using BravoNor.Engine.Components;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Utilities;

namespace BravoNor.HeroSelect
{
	public class HeroDescriptionScreenViewMediator : Mediator
	{
		[Inject]
		public HeroDescriptionScreenView View { private get; set; }

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public ResourceLoader ResourceLoader { private get; set; }

		public override void OnRegister()
		{
			View.DismissSignal.AddListener(OnDismiss);
			SetDescriptionText();
			// Indexes 0 and 1 are read without a check, so the hero's Colors must decode to at
			// least two colors or this throws ArgumentOutOfRangeException.
			List<CardColor> cardColors = CardColorUtils.GetColors(View.HeroConfig.Colors);
			SetLeftColor(cardColors[0]);
			SetRightColor(cardColors[1]);
			var sprite = HeroResourceLoader.LoadSmallIconSpriteForHero(ResourceLoader, View.HeroConfig.Guid);
			View.Icon.sprite = sprite;
		}

		private void SetLeftColor(CardColor cardColor)
		{
			View.ColorIconLeft.SetCardColor(cardColor);
			View.FrameLeft.SetCardColor(cardColor);
			// The color buttons may be absent, so each is set only when assigned.
			if (View.HeroFirstColorButton != null)
			{
				View.HeroFirstColorButton.Color = cardColor;
			}
		}

		private void SetRightColor(CardColor cardColor)
		{
			View.ColorIconRight.SetCardColor(cardColor);
			View.FrameRight.SetCardColor(cardColor);
			if (View.HeroSecondColorButton != null)
			{
				View.HeroSecondColorButton.Color = cardColor;
			}
		}

		private void SetDescriptionText()
		{
			string descriptionText = LocalizationMapper.TranslateString(View.HeroConfig.DescriptionLocTag);
			View.Text.text = descriptionText;
		}

		public override void OnRemove()
		{
			View.DismissSignal.RemoveListener(OnDismiss);
		}

		private void OnDismiss()
		{
			ScreenLoader.PopScreen();
		}
	}
}
