/*
 * Fills a VersusScreenView with fixed sample data at Start, for trying the screen out. Both hero
 * names are cleared, one player gets a long non-Latin name and the other a short one, and each
 * faction is given its own instantiated hero and profile prefab. The intro and then the outro are
 * requested on the screen's transition view in the same frame.
 */
using UnityEngine;
using BravoNor.VersusScreen;
using BravoNor.PVP;
using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.UI {
  public class VersusScreenTestController : MonoBehaviour {
    public VersusScreenView VersusScreenView;
    public PvpRankProfileData PlantProfileData;
    public PvpRankProfileData ZombieProfileData;
    public GameObject PlantHero;
    public GameObject ZombieHero;
    public GameObject ProfileView;

    // Use this for initialization
    public void Start() {
      VersusScreenView.SetHeroName(FactionType.Plants, string.Empty);
      VersusScreenView.SetHeroName(FactionType.Zombies, string.Empty);

      VersusScreenView.SetPlayerName(FactionType.Plants, "가나다가나다가나다가나다가나다");
      VersusScreenView.SetPlayerName(FactionType.Zombies, "Bobb");
      VersusScreenView.SetAttachedHeroPrefab(FactionType.Plants, Instantiate(PlantHero) as GameObject);
      VersusScreenView.SetAttachedHeroPrefab(FactionType.Zombies, Instantiate(ZombieHero) as GameObject);

      // Each faction gets its own ProfileView copy, filled through PvpProfileView.SetData before
      // it is handed to the view.
      var plant = Instantiate(ProfileView) as GameObject;
      plant.GetComponent<PvpProfileView>().SetData(PlantProfileData);
      VersusScreenView.SetAttachedProfileIcon(FactionType.Plants, plant);

      var zombie = Instantiate(ProfileView) as GameObject;
      zombie.GetComponent<PvpProfileView>().SetData(ZombieProfileData);
      VersusScreenView.SetAttachedProfileIcon(FactionType.Zombies, zombie);

      VersusScreenView.GetComponent<AnimatedScreenTransitionView>().PlayIntro();
      VersusScreenView.GetComponent<AnimatedScreenTransitionView>().PlayOutro();
    }    
  }
}
