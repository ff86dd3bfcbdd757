/*
 * Unity view holding the AntFarm remove-friend view, the friend name text and a profile view.
 */
using AntFarm;
using BravoNor.PVP;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
	public class HeroesRemoveFriendView : View
	{
		public RemoveFriendView RemoveFriendView;
		public Text FriendName;
        public PvpProfileInstantiatingView PvpProfileInstantiatingView;
	}
}
