// Stand-in for Carrot.CheatMenuSpawner, the AntFarm module's cheat menu: spawning it opens an empty menu object.
using UnityEngine;

namespace Carrot
{
    public class CheatMenuSpawner : MonoBehaviour
    {
        public GameObject SpawnCheatMenu()
        {
            GameObject menu = new GameObject("AntFarmCheatMenu");
            menu.transform.SetParent(transform, false);
            return menu;
        }
    }
}
