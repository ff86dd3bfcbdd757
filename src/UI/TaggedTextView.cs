/*
 * A text view for tagged text. It stores a localization key or raw tagged text as pending and
 * signals that it was set, and its mediator converts that into the displayed string. On click,
 * TextMeshPro link detection decides between a link tap and a plain tap. Link taps report the
 * link's index, id, parameter and centre, given in the local space of a chosen parent.
 */
using BravoNor.Utilities;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

namespace BravoNor.UI
{
	public class TaggedTextView : View, IPointerDownHandler, IPointerClickHandler
	{
		public TextMeshProUGUI TextField;
		public RectTransform LinkTapParent;

		/// <summary>
		/// Camera.main is stored in Awake and used for all the hit tests and conversions.
		/// </summary>
		private Camera CanvasCamera;

		/// <summary>
		/// Kept until cleared, so text set before the mediator registers can still be applied when
		/// it does.
		/// </summary>
		private string PendingText;
		private bool PendingTextIsLocalizationKey;

		public Signal<string> OnLocalizationKeySet = new Signal<string>();
		public Signal<string> OnTaggedTextSet = new Signal<string>();

		public Signal<int, string, string, Vector2> OnLinkTapped = new Signal<int, string, string, Vector2>();
		public Signal OnNonLinkTapped = new Signal();

		protected override void Awake()
		{
			base.Awake();
			CanvasCamera = Camera.main;
		}

		public void SetTextDirect(string text)
		{
			TextField.text = text;
		}

		public void SetTextFromLocalizationKey(string key)
		{
			PendingText = key;
			PendingTextIsLocalizationKey = true;
			OnLocalizationKeySet.Dispatch(key);
		}
		
		public void SetTextFromTaggedText(string text)
		{
			PendingText = text;
			PendingTextIsLocalizationKey = false;
			OnTaggedTextSet.Dispatch(text);
		}

		public bool HasPendingText()
		{
			return PendingText != null;
		}

		public bool IsPendingTextLocalizationKey()
		{
			return PendingTextIsLocalizationKey;
		}

		public string GetPendingText()
		{
			return PendingText;
		}

		public void ClearPendingText()
		{
			PendingText = null;
		}

		#region EventTriggers

		public void OnPointerClick(PointerEventData eventData)
		{
			// The press position is used, not the release point. A negative index means no link
			// was hit.
			int linkIndex = TMP_TextUtilities.FindIntersectingLink(TextField, eventData.pressPosition, CanvasCamera);
			
			if (linkIndex < 0)
			{
				OnNonLinkTapped.Dispatch();
				return;
			}
			
			TMP_LinkInfo linkInfo = TextField.textInfo.linkInfo[linkIndex];
			Rect rect = new Rect();

			TMP_TextUtilities.GetWorldSpaceRectForLink(TextField, linkIndex, CanvasCamera, ref rect);
			Vector2 rectCenterWorldPos = rect.center;
			Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(CanvasCamera, rectCenterWorldPos);
			Vector2 localScreenPos;
			// Without an assigned parent, the canvas root's transform is used for the local
			// position.
			RectTransform tapParent = LinkTapParent == null ? TextField.canvas.transform as RectTransform : LinkTapParent;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(tapParent, screenPos, CanvasCamera,
				out localScreenPos);

			// localScreenPos is in tapParent's local space, ready for placing a popup under that
			// parent.
			OnLinkTapped.Dispatch(linkIndex, linkInfo.link, linkInfo.param, localScreenPos);
		}

		public void OnPointerDown(PointerEventData eventData)
		{
		}

		#endregion
	}
}
