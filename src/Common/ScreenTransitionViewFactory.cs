/*
 * Owns the transition views. MapDefaultTransitions instantiates the two fade prefabs at once, but
 * only records the prefab path for the versus view and which screens use it.
 * LoadSpecializedTransitions instantiates that view on demand for a screen, and
 * UnloadSpecializedTransitions destroys it when leaving the screen unless the next screen needs
 * the same type. GetView serves views by type key and returns a synchronous view for any unknown
 * key, so fades show only after MapDefaultTransitions has run.
 */
using System.Collections;
using System.Collections.Generic;
using BravoNor.UI;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Common
{
	public class ScreenTransitionViewFactory
	{
		/// <summary>
		/// ViewMap maps transition type to a live view, SpecializedViewMap maps type to prefab
		/// path, and SpecializedTransitionMap maps screen name to type.
		/// </summary>
		private readonly Dictionary<string, ScreenTransitionView> ViewMap = new Dictionary<string, ScreenTransitionView>();
		private readonly Dictionary<string, string> SpecializedViewMap = new Dictionary<string, string>();
		private readonly Dictionary<string, string> SpecializedTransitionMap = new Dictionary<string, string>();
		private readonly ScreenTransitionView SynchronousScreenTransitionView = new SynchronousScreenTransitionView();

		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject ContextView { private get; set; }
		
		[Inject]
		public ResourceInstantiator ResourceLoader { private get; set; }
		
		[Inject]
		public ObjectLifecycleManager ResourceDestroyer { private get; set; }

		public ScreenTransitionViewFactory() { }

		public void MapDefaultTransitions()
		{
			MapView(ScreenTransitionType.FADE_TO_BLACK, "Bootstrap/DefaultScreenTransition");
			MapView(ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER, "Bootstrap/ScreenTransitionWithLoader");
			MapSpecializedView(ScreenTransitionType.VERSUS_SCREEN, "Prefabs/UI/VersusScreen");
			MapSpecializedTransitions("PlantProgression", ScreenTransitionType.VERSUS_SCREEN);
			MapSpecializedTransitions("ZombieProgression", ScreenTransitionType.VERSUS_SCREEN);
			MapSpecializedTransitions("ProgressionNarrative", ScreenTransitionType.VERSUS_SCREEN);
		    MapSpecializedTransitions("PvpModeSelect", ScreenTransitionType.VERSUS_SCREEN);
			MapSpecializedTransitions("ChallengeHoldingTank", ScreenTransitionType.VERSUS_SCREEN);
		}

		private void MapView(string key, string prefab)
		{
			GameObject view = ResourceLoader.InstantiatePrefabWithoutContextAdd(prefab, ContextView);
			ViewMap[key] = view.GetComponent<ScreenTransitionView>();
		}

		private void MapSpecializedView(string key, string prefab)
		{
			SpecializedViewMap[key] = prefab;
		}

		private void MapSpecializedTransitions(string screenName, string transitionKey)
		{
			SpecializedTransitionMap[screenName] = transitionKey;
		}

		public ScreenTransitionView GetView(string type)
		{
			ScreenTransitionView view;
			ViewMap.TryGetValue(type, out view);
			
			// For example, asking for "VersusScreen" before
			// LoadSpecializedTransitions("PlantProgression") returns the synchronous view.
			return view ?? SynchronousScreenTransitionView;
		}

		public void LoadSpecializedTransitions(string screenName)
		{
			string transitionKey;
			SpecializedTransitionMap.TryGetValue(screenName, out transitionKey);
			if (string.IsNullOrEmpty(transitionKey)) { return; }

			string prefab;
			SpecializedViewMap.TryGetValue(transitionKey, out prefab);
			if (string.IsNullOrEmpty(prefab)) { return; }

			ScreenTransitionView mapped;
			ViewMap.TryGetValue(transitionKey, out mapped);
			// Instantiates only when no view is mapped yet, so repeated calls for the same screen
			// create no duplicates.
			if (mapped == null)
			{
				MapView(transitionKey, prefab);
			}
		}

		public virtual IEnumerator UnloadSpecializedTransitions(string currentScreenName, string nextScreenName)
		{
			string transitionToUnload;
			SpecializedTransitionMap.TryGetValue(currentScreenName, out transitionToUnload);
			if(string.IsNullOrEmpty(transitionToUnload)) { yield break; }

			string transitionForNextScreen;
			SpecializedTransitionMap.TryGetValue(nextScreenName, out transitionForNextScreen);

			ScreenTransitionView view;
			ViewMap.TryGetValue(transitionToUnload, out view);
	
			// Example: PlantProgression to ZombieProgression both map to "VersusScreen", so the
			// view is kept. PlantProgression to DeckEditor has no mapping for the next screen, so
			// the view is destroyed and removed, and a later LoadSpecializedTransitions
			// instantiates it again.
			if(view == null || transitionForNextScreen == transitionToUnload) { yield break; }

			MonoBehaviour viewToBeUnloaded = (MonoBehaviour) view;
			ResourceDestroyer.Destroy(viewToBeUnloaded.gameObject);
			ViewMap.Remove(transitionToUnload);
			yield return ResourceLoader.UnloadUnusedAssets();
		}
	}
}
