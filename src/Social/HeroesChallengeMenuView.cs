/*
 * Unity view for the challenge menu, holding the player and opponent profiles and the faction
 * picker. SendSelectFactionNotification passes a faction name on through FactionSelectedSignal to
 * its listeners. SetFactionButtonDisabled sets the disabled animator flag on the matching picker
 * button, and SetFaction calls the picker's plant or zombie selection. Both methods do nothing for
 * a faction other than Plants or Zombies.
 */
using AntFarm;
using BravoNor.Engine;
using BravoNor.PVP;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace BravoNor.Social
{
    public class HeroesChallengeMenuView : View
    {
        public ChallengeMenuView ChallengeMenuView;
        public PvpProfileInstantiatingView PlayerProfile;
        public PvpProfileInstantiatingView OpponentProfile;
        public PvpFactionSelectView FactionSelectView;
        
        public readonly Signal<string> FactionSelectedSignal = new Signal<string>();
        
        public void SendSelectFactionNotification(string factionString)
        {
            FactionSelectedSignal.Dispatch(factionString);
        }

        public void SetFactionButtonDisabled(FactionType faction)
        {
            switch (faction)
            {
                case FactionType.Plants:
                    // This only ever sets the flag to true; nothing in this view clears it again.
                    FactionSelectView.PlantButton.animator.SetBool(PvpModeSelectAnimatorProperty.IsDisabled.Id, true);
                    break;
                case FactionType.Zombies:
                    FactionSelectView.ZombieButton.animator.SetBool(PvpModeSelectAnimatorProperty.IsDisabled.Id, true);
                    break;
            }
        }
        
        public void SetFaction(FactionType faction)
        {
            switch (faction)
            {
                case FactionType.Plants:
                    FactionSelectView.SelectPlants();
                    break;
                case FactionType.Zombies:
                    FactionSelectView.SelectZombies();
                    break;
            }
        } 
    }
}
