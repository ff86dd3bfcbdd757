/*
 * Gives a PvpProfileInstantiatingView its rank badge on registration by instantiating the prefab
 * at ProfilePrefabPath, with the view's game object, and handing the badge's PvpProfileView to the
 * view.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.PVP
{
    public class PvpProfileInstantiatingMediator : Mediator
    {
        [Inject]
        public PvpProfileInstantiatingView View { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        /// <summary>
        /// A view whose badge is already there (set in its prefab) keeps it.
        /// </summary>
        public override void OnRegister()
        {
            if (View.ProfileView == null)
            {
                GameObject badge = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(View.ProfilePrefabPath, View.gameObject);
                if (badge != null)
                {
                    // SetProfileView applies any ProfileData already set, so data may arrive
                    // before the badge does.
                    View.SetProfileView(badge.GetComponent<PvpProfileView>());
                }
            }
        }
    }
}
