/*
 * Unity component that shows a hero's health and sun. Each setter stores its value and writes it
 * to its text field if one is assigned, and each getter returns the stored value. It also holds
 * the hero's view object, a block meter and a conceded flag.
 */
using TMPro;
using UnityEngine;

namespace BravoNor.Game
{
    public class PlayerViewComponent : MonoBehaviour, PlayerView
    {
        public TextMeshProUGUI HealthText;
        public TextMeshProUGUI SunText;

        /// <summary>
        /// Starts at -1 until SetEntityId assigns an id.
        /// </summary>
        private int EntityId = -1;
        private int Health;
        private int Sun;
        private GameObject HeroView;

        public void SetEntityId(int entityId)
        {
            EntityId = entityId;
        }

        public int GetEntityId()
        {
            return EntityId;
        }

        public void SetHealth(int health)
        {
            Health = health;
            // The value is stored even when no text field is assigned, so GetHealth still returns
            // it.
            if (HealthText != null)
            {
                HealthText.text = health.ToString();
            }
        }

        public int GetHealth()
        {
            return Health;
        }

        public void SetSun(int sun)
        {
            Sun = sun;
            if (SunText != null)
            {
                SunText.text = sun.ToString();
            }
        }

        public int GetSun()
        {
            return Sun;
        }

        public int BlockMeter { get; private set; }

        public bool HasConceded { get; private set; }

        public void SetBlockMeter(int charge)
        {
            BlockMeter = charge;
        }

        public void SetConceded()
        {
            // Only sets the flag; nothing here clears it.
            HasConceded = true;
        }

        public GameObject GetHeroView()
        {
            return HeroView;
        }

        public void SetHeroView(GameObject heroView)
        {
            HeroView = heroView;
            if (heroView != null)
            {
                // Passing false keeps the hero's local position, rotation and scale, so it sits
                // relative to this view instead of keeping its world placement.
                heroView.transform.SetParent(transform, false);
            }
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public bool Overlaps(Vector2 point)
        {
            // Never reports a hit, whatever the point.
            return false;
        }
    }
}
