/*
 * Fills the two sides of the versus screen. Each setter picks the plant-side or zombie-side field
 * by faction, then writes the text or reparents the given object. Attach clears an attach point
 * before adding the new object, so setting a side again replaces what was there.
 */
using BravoNor.Engine;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.VersusScreen
{
    /// <summary>
    /// The screen between choosing a match and the board: each side's player and hero, with the
    /// hero's model and the player's rank badge attached at its side.
    /// </summary>
    public class VersusScreenView : View
    {
        public TextMeshProUGUI PlantHeroName;
        public TextMeshProUGUI ZombieHeroName;
        public TextMeshProUGUI PlantPlayerName;
        public TextMeshProUGUI ZombiePlayerName;
        public GameObject PlantHeroAttachPoint;
        public GameObject ZombieHeroAttachPoint;
        public GameObject PlantProfileAttachPoint;
        public GameObject ZombieProfileAttachPoint;

        /// <summary>
        /// Any faction other than Plants is written to the zombie side; the other setters choose
        /// the same way.
        /// </summary>
        public void SetHeroName(FactionType faction, string heroName)
        {
            (faction == FactionType.Plants ? PlantHeroName : ZombieHeroName).text = heroName;
        }

        public void SetPlayerName(FactionType faction, string playerName)
        {
            (faction == FactionType.Plants ? PlantPlayerName : ZombiePlayerName).text = playerName;
        }

        public void SetAttachedHeroPrefab(FactionType faction, GameObject hero)
        {
            Attach(faction == FactionType.Plants ? PlantHeroAttachPoint : ZombieHeroAttachPoint, hero);
        }

        public void SetAttachedProfileIcon(FactionType faction, GameObject profileIcon)
        {
            Attach(faction == FactionType.Plants ? PlantProfileAttachPoint : ZombieProfileAttachPoint, profileIcon);
        }

        /// <summary>
        /// Passing null only clears the attach point. The old children are destroyed at the end of
        /// the frame. Because worldPositionStays is false, the new object keeps its local position,
        /// rotation and scale under the point.
        /// </summary>
        private static void Attach(GameObject attachPoint, GameObject attached)
        {
            foreach (Transform child in attachPoint.transform)
            {
                Destroy(child.gameObject);
            }
            if (attached != null)
            {
                attached.transform.SetParent(attachPoint.transform, false);
            }
        }
    }
}
