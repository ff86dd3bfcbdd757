using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.PVP
{
    /// <summary>
    /// Place holder for a rank badge: its mediator creates the badge from ProfilePrefabPath under
    /// this object, and the data set here is shown on it.
    /// </summary>
    public class PvpProfileInstantiatingView : View
    {
        public string ProfilePrefabPath = "Prefabs/UI/PvpProfile";

        public PvpProfileView ProfileView;

        public PvpRankProfileData ProfileData { get; private set; }

        public void SetProfileViewData(PvpRankProfileData data)
        {
            ProfileData = data;
            if (ProfileView != null)
            {
                ProfileView.SetData(data);
            }
        }

        public void SetProfileView(PvpProfileView profileView)
        {
            ProfileView = profileView;
            if (ProfileData != null)
            {
                ProfileView.SetData(ProfileData);
            }
        }
    }
}
