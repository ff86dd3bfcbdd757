/*
 * Maps a screen name to a UIBehaviorEntrySource by exact, case-sensitive match. Any other name,
 * including null, falls to the default branch and gives Unknown.
 */
using System.Collections.Generic;

namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorEntrySourceDecider
    {
        private static Dictionary<string, int> ScreenNameToEntrySourceMapping;

        public UIBehaviorEntrySource GetEntrySource(string screenName)
        {
            switch (screenName)
            {
                case "LandingScreen":
                    return UIBehaviorEntrySource.LandingScreen;
                // The plant and zombie progression screens map to the two HQ values, and the PvE
                // win and loss screens map to WinScreen and LossScreen.
                case "PlantProgression":
                    return UIBehaviorEntrySource.PlantHq;
                case "ZombieProgression":
                    return UIBehaviorEntrySource.ZombieHq;
                case "PVEYouWon":
                    return UIBehaviorEntrySource.WinScreen;
                case "PVEYouLost":
                    return UIBehaviorEntrySource.LossScreen;
                case "PostGameNextGameScreen":
                    return UIBehaviorEntrySource.PostGameNextGameScreen;
                default:
                    return UIBehaviorEntrySource.Unknown;
            }
        }
        
    }
}
