/*
 * Unity view holding an AntFarm invitation entry and the profile view its mediator fills.
 */
using AntFarm;
using BravoNor.PVP;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
	public class HeroesFriendInvitationEntryView : View
    {
	   public FriendInvitationEntryView FriendInvitationEntryView;
	   public PvpProfileInstantiatingView PlayerProfileView;
   }
}
