/*
 * Handles an identity change by asking the injected component to prepare, then loading the restart
 * scene when its callback fires. Retain keeps the command alive across that wait, and Release ends
 * it once the scene load is requested.
 */
using strange.extensions.command.impl;
using UnityEngine.SceneManagement;
using BravoNor.Application;
using BravoNor.Swrve;

namespace BravoNor.Identity
{
	public class IdentityChangedCommand : HeroesCommand
	{
		[Inject]
		public IHeroesSwrveComponent HeroesSwrveComponent { private get; set; }

        public override void Execute()
        {
            Retain();

            HeroesSwrveComponent.PrepareForIdentityChange(OnSwrveShutdown);
        }

        private void OnSwrveShutdown()
        {
            SceneManager.LoadScene("PleaseRestart");
            Release();
        }
    }
}
