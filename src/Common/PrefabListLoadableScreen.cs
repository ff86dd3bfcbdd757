using System;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Common
{
	/// <summary>
	/// A screen made of the prefabs in PrefabPaths, created in list order under the screen's root.
	/// It reports ready once all are created, or, when WaitsForView is set, when the subclass calls
	/// SendScreenReadyNotification.
	/// </summary>
	public class PrefabListLoadableScreen : LoadableScreen
	{
		public string Name;
		public List<string> PrefabPaths = new List<string>();

		/// <summary>
		/// Dispatched once the transition that shows the screen is complete.
		/// </summary>
		public Signal OnVisibleSignal;

		public Signal<string, GameObject> PrefabInstantiatedSignal;

		protected bool WaitsForView;

		private readonly Signal ScreenReadySignal = new Signal();

		[Inject]
		public ResourceLoader Loader { protected get; set; }

		[Inject(ContextKeys.CONTEXT)]
		public IContext ViewContext { private get; set; }

		public ScreenConfig ScreenConfig { get; set; }

		public PrefabListLoadableScreen()
		{
			ScreenConfig = new ScreenConfig();
		}

		public IEnumerator LoadScreenAsync(ResourceInstantiator resourceInstantiator, GameObject rootObject, Action callback = null)
		{
			if (callback != null)
			{
				ScreenReadySignal.AddOnce(callback);
			}
			foreach (string path in PrefabPaths.ToArray())
			{
				bool created = false;
				resourceInstantiator.LoadResourceAsync<GameObject>(path, prefab =>
				{
					HandlePrefabInstantiated(path, prefab == null ? null : InstantiateBeforeViewsWake(resourceInstantiator, path, prefab, rootObject));
					created = true;
				});
				while (!created)
				{
					yield return null;
				}
			}
			OnScreenLoaded();
		}

		public void LoadScreenBlocking(ResourceInstantiator resourceInstantiator, GameObject rootObject)
		{
			foreach (string path in PrefabPaths.ToArray())
			{
				HandlePrefabInstantiated(path, resourceInstantiator.InstantiatePrefab<Transform>(path, rootObject), false);
			}
			OnScreenLoaded();
		}

		/// <summary>
		/// The prefab is cloned inactive, so PrefabInstantiated hands its values to the new object before
		/// the object's views wake and their mediators run. It wakes outside the context's tree, so every
		/// view has run its own Awake before any joins the context; views under an inactive root join too.
		/// </summary>
		private Transform InstantiateBeforeViewsWake(ResourceInstantiator resourceInstantiator, string prefabPath, GameObject prefab, GameObject rootObject)
		{
			bool active = prefab.activeSelf;
			prefab.SetActive(false);
			GameObject instance = resourceInstantiator.InstantiatePrefabWithoutContextAdd(prefab);
			prefab.SetActive(active);
			PrefabInstantiated(prefabPath, instance);
			instance.SetActive(active);
			instance.transform.SetParent(rootObject.transform, false);
			foreach (View view in instance.GetComponentsInChildren<View>(true))
			{
				ViewContext.AddView(view);
			}
			return instance.transform;
		}

		/// <summary>
		/// A prefab that failed to load is skipped; the screen loads without it.
		/// </summary>
		private void HandlePrefabInstantiated(string prefabPath, Transform instance, bool instantiatedBefore = true)
		{
			if (instance == null)
			{
				return;
			}
			if (!instantiatedBefore)
			{
				PrefabInstantiated(prefabPath, instance.gameObject);
			}
			if (PrefabInstantiatedSignal != null)
			{
				PrefabInstantiatedSignal.Dispatch(prefabPath, instance.gameObject);
			}
		}

		protected virtual void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
		{
		}

		public virtual void OnScreenLoaded()
		{
			if (!WaitsForView)
			{
				SendScreenReadyNotification();
			}
		}

		protected void SendScreenReadyNotification()
		{
			ScreenReadySignal.Dispatch();
		}

		public virtual void OnScreenTransitionComplete()
		{
			if (OnVisibleSignal != null)
			{
				OnVisibleSignal.Dispatch();
			}
		}

		public virtual void OnScreenInteractive()
		{
		}

		public virtual void OnScreenNotInteractive()
		{
		}

		public virtual bool IsShouldBeInteractive()
		{
			return true;
		}

		public virtual bool WantsTouchScript()
		{
			return false;
		}

		public string GetName()
		{
			return Name;
		}

		public Signal GetScreenReadySignal()
		{
			return ScreenReadySignal;
		}

		public virtual void OnDestroy()
		{
		}
	}
}
