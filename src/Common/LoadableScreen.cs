/*
 * Describes a screen that carries a ScreenConfig and loads under a root GameObject, either as a
 * coroutine (an IEnumerator with an optional callback) or by blocking. It receives lifecycle calls
 * from loading through interactivity to destruction.
 */
using System;
using System.Collections;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Common
{
	public interface LoadableScreen
	{
		ScreenConfig ScreenConfig { get; set; }

		IEnumerator LoadScreenAsync(ResourceInstantiator resourceInstantiator, GameObject rootObject, Action callback = null);

		void LoadScreenBlocking(ResourceInstantiator resourceInstantiator, GameObject rootObject);

		void OnScreenInteractive();

		void OnScreenNotInteractive();

		void OnScreenLoaded();

		void OnScreenTransitionComplete();

		bool IsShouldBeInteractive();

		bool WantsTouchScript();

		string GetName();

		Signal GetScreenReadySignal();

		void OnDestroy();
	}
}
