/*
 * Shows one hero choice in an expanding picker. It sets the hero image, tints it with
 * DisabledSpriteColor and shows a lock icon when disabled, and toggles a "new" badge. Taps pass
 * through its own signal.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
	public class HeroPickerOptionView : ExpandingPickerOptionView
	{
		public Image SpriteRenderer;
		public Color DisabledSpriteColor;
		public Image LockIcon;
		public GameObject NewBadge;

		/// <summary>
		/// One instance per option, returned by every TapSignal get, so listeners added through the
		/// property stay attached.
		/// </summary>
		private readonly Signal InternalTapSignal = new Signal();
		public override Signal TapSignal
		{
			get { return InternalTapSignal; }
		}

		public override void SetImage(Sprite sprite)
		{
			SpriteRenderer.sprite = sprite;
		}

		public override void SetEnabled(bool isEnabled)
		{
			SpriteRenderer.color = isEnabled ? Color.white : DisabledSpriteColor;
			LockIcon.gameObject.SetActive(!isEnabled);
		}

		public override void SetNew(bool isNew)
		{
			NewBadge.SetActive(isNew);
		}

		public void HandleTap()
		{
			TapSignal.Dispatch();
		}
	}
}
