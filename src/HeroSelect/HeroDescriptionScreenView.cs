/*
 * Passive view for the hero description overlay. Its mediator fills its fields from HeroConfig,
 * one color per side, and OnDismiss only dispatches DismissSignal so the mediator can pop the
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using BravoNor.Common;
using BravoNor.CardInspection;
using BravoNor.Core.Data;
using BravoNor.UI.Partials;

namespace BravoNor.HeroSelect
{
	public class HeroDescriptionScreenView : View 
	{
		public Image Icon;
		public CardInspectionColorSpriteView ColorIconLeft;
		public CardInspectionColorColorizeImageView FrameLeft;
		public CardInspectionColorSpriteView ColorIconRight;
		public CardInspectionColorColorizeImageView FrameRight;
		public TextMeshProUGUI Text;

		/// <summary>
		/// These buttons may be left unset; the mediator checks them for null before use.
		/// </summary>
		public CardColorButtonView HeroFirstColorButton;
		public CardColorButtonView HeroSecondColorButton;

		public HeroConfig HeroConfig;

		public Signal DismissSignal = new Signal();

		public void OnDismiss()
		{
			DismissSignal.Dispatch();
		}
	}
}
