/*
 * Destroys a hero's view object through the injected lifecycle manager, and does nothing when
 * given null.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class HeroAssetUnloader
    {
        [Inject]
        public ObjectLifecycleManager Destroyer { private get; set; }

        public void UnloadHero(GameObject heroView)
        {
            if (heroView != null)
            {
                Destroyer.Destroy(heroView);
            }
        }
    }
}
