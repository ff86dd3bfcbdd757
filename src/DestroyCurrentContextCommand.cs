/*
 * Destroys the current context's root GameObject through the injected lifecycle manager when
 * executed.
 */
using strange.extensions.context.api;
using BravoNor.Application;
using UnityEngine;

namespace BravoNor
{
    public class DestroyCurrentContextCommand : HeroesCommand {

		[Inject (ContextKeys.CONTEXT_VIEW)]
		public GameObject ContextView { private get; set; }

		[Inject]
		public ObjectLifecycleManager ObjectLifeManager { private get; set; }

		public override void Execute()
        {
			ObjectLifeManager.Destroy (ContextView);
        }
    }
}
