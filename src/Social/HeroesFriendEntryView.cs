/*
 * Unity view that pairs an AntFarm friend entry with a PvP profile view and switches the chat icon
 * between two sprites.
 */
using AntFarm;
using BravoNor.PVP;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
	public class HeroesFriendEntryView : View
    {
	   public FriendEntryView AntFarmFriendEntryView;
	   public PvpProfileInstantiatingView PlayerProfileView;
       [Header("Chat Icons")]
       public Image ChatIcon;
       public Sprite ActiveChatIcon;
       public Sprite InactiveChatIcon;

       /// <summary>
       /// Sets overrideSprite, leaving the Image's own sprite untouched; ChatIcon must be assigned
       /// or this throws.
       /// </summary>
       public void SetActiveChat(bool isActive)
       {
           this.ChatIcon.overrideSprite = isActive ? this.ActiveChatIcon : this.InactiveChatIcon;
       }
   }
}
