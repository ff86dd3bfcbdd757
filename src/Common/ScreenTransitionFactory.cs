/*
 * Builds ScreenTransition objects. It maps the current and next screen names to a view type
 * through the config table, asks the view factory for that view, and passes its injected services
 * into the new transition. The four-argument overload also sets the load strategy and destroyer,
 * which the transition needs before Start.
 */
using System.Collections.Generic;
using BravoNor.Engine.Utilities;
using BravoNor.AutomationServer;
using BravoNor.Game;
using BravoNor.UI;

namespace BravoNor.Common
{
	public class ScreenTransitionFactory
	{
		/// <summary>
		/// The table is built once per factory instance, when the field initializes.
		/// </summary>
		private readonly List<TransitionConfig> TransitionData = ScreenTransitionConfigFactory.MapTransitions();
		
		[Inject]
		public ScreenTransitionViewFactory ViewFactory { private get; set; }
		
		[Inject]
		public ResourceInstantiator ResourceLoader { private get; set; }
		
		[Inject]
		public AutomationTimeRecorder TimeRecorder { private get; set; }
		
		[Inject]
		public IRoutineRunner RoutineRunner { private get; set; }
		
		[Inject]
		public GenericSoundSignal SoundSignal { private get; set; }
		
		[Inject]
		public ApplyTopHudConfigSignal ApplyTopHudConfigSignal { private get; set; }

		public ScreenTransitionFactory() { }

		public virtual ScreenTransition CreateTransition(ScreenRequest currentScreen, ScreenRequest nextScreen)
		{
			// A null request is looked up as "Background". For example, no current screen and next
			// "LandingScreen" gives the plain fade.
			string currentScreenName = (currentScreen == null) ? "Background" : currentScreen.Name;
			string nextScreenName = (nextScreen == null) ? "Background" : nextScreen.Name;

			ScreenTransitionView transitionView = GetTransitionView(currentScreenName, nextScreenName);
			
			ScreenTransition transition = new ScreenTransition(transitionView, ResourceLoader, SoundSignal, ApplyTopHudConfigSignal, nextScreen, currentScreen, TimeRecorder, RoutineRunner, ViewFactory);
			return transition;
		}

		public ScreenTransition CreateTransition(ScreenRequest currentScreen, ScreenRequest nextScreen, ScreenLoadingStrategy loadStrategy, ScreenDestroyer destroyer)
		{
			ScreenTransition transition = CreateTransition(currentScreen, nextScreen);
			transition.LoadStrategy = loadStrategy;
			transition.ScreenDestroyer = destroyer;
			return transition;	
		}

		private ScreenTransitionView GetTransitionView(string currentScreen, string nextScreen)
		{
			string type = GetViewType(currentScreen, nextScreen);
			ScreenTransitionView view = ViewFactory.GetView(type);
			return view;
		}

		/// <summary>
		/// Linear search in which the first match wins; no match returns string.Empty, which
		/// matches no key that MapDefaultTransitions registers, so GetView falls back to the
		/// synchronous view.
		/// </summary>
		private string GetViewType(string currentScreen, string nextScreen)
		{
			foreach(TransitionConfig config in TransitionData)
			{
				if(config.Matches(currentScreen, nextScreen))
				{
					return config.ViewType;
				}
			}
			
			return string.Empty;
		}
	}
}
