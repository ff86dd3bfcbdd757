using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// A hero on the board: its health and the sun it has.
    /// </summary>
    public interface PlayerView : ViewObject
    {
        void SetEntityId(int entityId);
        int GetEntityId();
        void SetHealth(int health);
        int GetHealth();
        void SetSun(int sun);
        int GetSun();
        GameObject GetHeroView();
        void SetHeroView(GameObject heroView);
    }
}
