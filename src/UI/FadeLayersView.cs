/*
 * Gives each UI layer that LayersView creates its own dimming overlay, and turns these overlays on
 * and off on request. When LayersView signals a new layer, AddFade makes a copy of the prefab
 * under that layer and places it behind the layer. The overlay starts transparent, and its
 * raycaster and collider start off. SetFadeState looks up an overlay by layer index and sets its
 * sorting layer. Only when the requested state differs from the stored one does it tween the alpha
 * and switch input blocking. Indices follow the order in which layers were announced.
 */
using BravoNor.Common;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.UI
{
	public class FadeLayersView : View
	{
		/// <summary>
		/// Added to the layer's plane distance so the fade canvas sits further out than the layer
		/// it dims. For example, a layer at distance 100 gets its fade at 125.
		/// </summary>
		private const int DISTANCE_BEHIND_LAYER = 25;

		public GameObject FadePrefab;
		public LayersView LayersView;

		/// <summary>
		/// Entry n belongs to the nth layer announced after Awake subscribed; layers created before
		/// the subscription get no entry.
		/// </summary>
		private readonly List<FadeLayer> Fades = new List<FadeLayer>();

		private class FadeLayer
		{
			public bool FadeState;
			public Image Image;
			public BaseRaycaster Raycaster;
			public Canvas Canvas;
			public BoxCollider InputBlocker;
		}

		public float FadeTime = 0.3f;
		public float MaxAlpha = 0.5f;

		protected override void Awake ()
		{
			// Publishes MaxAlpha through ScreenConfig's static field.
			ScreenConfig.DefaultFadeAlpha = MaxAlpha;
			LayersView.OnNewLayerCreatedSignal.AddListener (AddFade);
		}

		private void AddFade(GameObject newLayer)
		{
			//add new fade for that layer
			var fade = Instantiate(FadePrefab);
			fade.SetActive(true);
			// Passing false keeps the prefab's local placement relative to the layer instead of
			// its world position.
			fade.transform.SetParent (newLayer.transform, false);

			var canvas = fade.GetComponent<Canvas>();
			var image = fade.GetComponentInChildren<Image>();
			var raycaster = fade.GetComponent<BaseRaycaster>();
			var inputBlocker = fade.GetComponent<BoxCollider>();
			// SetupFade reads Fades.Count before the new entry is added, so the count equals this
			// fade's index. The first fade uses GetPlaneDistance(0).
			SetupFade (canvas, raycaster, image, inputBlocker);

			// default to off
			Fades.Add( new FadeLayer {
				FadeState = false,
				Image = image,
				Raycaster = raycaster,
				Canvas = canvas,
				InputBlocker = inputBlocker
			});
		}

		private void SetupFade(Canvas canvas, BaseRaycaster raycaster, Image image, BoxCollider b)
		{
			//place behind the layer
			canvas.planeDistance = LayersView.GetPlaneDistance( Fades.Count ) + DISTANCE_BEHIND_LAYER;

			//defaulted off
			raycaster.enabled = false;

			//defaulted off
			var imageColor = image.color;
			// Keeps the prefab's tint with zero alpha; Fade later tweens only the alpha from this
			// color.
			image.color = new Color (imageColor.r, imageColor.g, imageColor.b, 0f);

			b.enabled = false;
		}

		public void SetFadeState(bool isFaded, int layer, float alpha, GameObject screenWithFade)
		{
			// Throws if layer is not below the number of fades created so far.
			var fadeLayer = Fades[ layer ];

			// The sorting layer is reset on every call, even when the fade state stays the same.
			SetupFadeLayerToBackdrop (fadeLayer, screenWithFade);

			// A repeated request for the current state starts no tween, so a new alpha for an
			// already faded layer has no effect here.
			if (fadeLayer.FadeState != isFaded)
			{
				Fade(isFaded, layer, alpha);

				// While faded, the raycaster and collider catch input meant for whatever lies
				// behind the overlay.
				fadeLayer.Raycaster.enabled = isFaded;
				fadeLayer.InputBlocker.enabled = isFaded;
			}
		}

		private void SetupFadeLayerToBackdrop (FadeLayer fadeLayer, GameObject screenWithFade)
		{
			// Resets to "Default" first, so a sorting layer picked for an earlier screen does not
			// carry over. A null screen leaves it at Default.
			fadeLayer.Canvas.sortingLayerName = "Default";

			if (screenWithFade != null) 
			{
				SetFadeToLowestRenderLayer (fadeLayer, screenWithFade);
			}
		}

		private static void SetFadeToLowestRenderLayer(FadeLayer fadeLayer, GameObject screenWithFade)
		{
			var layersUsed = GetLayersUsedSortedByRenderOrder(screenWithFade);
			if (layersUsed.Count > 0) 
			{
				// Index 0 is the sorting layer that renders earliest among those the screen uses,
				// so the fade shares the screen's backmost sorting layer.
				fadeLayer.Canvas.sortingLayerID = layersUsed [0];
			}
		}

		private static List<int>	GetLayersUsedSortedByRenderOrder( GameObject screenWithFade )
		{
			//Let's find everything that needs to be behind the current layer and not overlap it.
			var spriteRenderers = screenWithFade.GetComponentsInChildren<SpriteRenderer>();
			var canvases = screenWithFade.GetComponentsInChildren<Canvas>();
			var order = new List<int> (spriteRenderers.Length + canvases.Length);

			for( var i = 0; i < spriteRenderers.Length; i++ )
			{
				order.Add( spriteRenderers[i].sortingLayerID );
			}
			for( var i = 0; i < canvases.Length; i++ )
			{
				order.Add( canvases[i].sortingLayerID );
			}

			var layersInOrder = new List<SortingLayer> (SortingLayer.layers);
			// Ranks each ID by its position in the project's sorting-layer list. An ID not found
			// gets index -1 and sorts first. Duplicate IDs are kept.
			order.Sort( (int a, int b) => layersInOrder.FindIndex( layer => layer.id == a ).CompareTo( layersInOrder.FindIndex( layer => layer.id == b ) ) );
			return order;
		}

		private void Fade(bool fadeIn, int layer, float alpha)
		{
			var fadeLayer = Fades [layer];
			// The state is recorded at once, before the tween runs, so a second request is
			// compared against the new state.
			fadeLayer.FadeState = fadeIn;

			var fade = Fades [layer].Image;

			Color currentColor = fade.color;
			// A fade-in always starts from 0, and a fade-out starts from the current alpha. For
			// example, fading in to 0.5 tweens 0 to 0.5 over FadeTime after a 0.1 s delay.
			// currentColor is captured once, so only alpha changes.
			TweenFactory.GetInstance ().Value (this.gameObject, 

				(float v) => {
					fade.color = new Color (currentColor.r, currentColor.g, currentColor.b, v);
				}, 

				fadeIn ? 0f : currentColor.a, 

				fadeIn ? alpha : 0f, 

				FadeTime).setDelay (0.1f);
		}
	}
}
