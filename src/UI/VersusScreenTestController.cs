using UnityEngine;
using BravoNor.VersusScreen;
using BravoNor.PVP;
using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.UI {
  /// <summary>
  /// Scene harness that fills the versus screen with fixed data and runs its transition.
  /// </summary>
  public class VersusScreenTestController : MonoBehaviour {
    public VersusScreenView VersusScreenView;
    public PvpRankProfileData PlantProfileData;
    public PvpRankProfileData ZombieProfileData;
    public GameObject PlantHero;
    public GameObject ZombieHero;
    public GameObject ProfileView;

    // Use this for initialization
    public void Start() {
      VersusScreenView.SetHeroName(FactionType.Plant, string.Empty);
      VersusScreenView.SetHeroName(FactionType.Zombie, string.Empty);

      // A long non-Latin name and a short one test how the layout handles both extremes.
      VersusScreenView.SetPlayerName(FactionType.Plant, "가나다가나다가나다가나다가나다");
      VersusScreenView.SetPlayerName(FactionType.Zombie, "Bobb");
      VersusScreenView.SetAttachedHeroPrefab(FactionType.Plant, Instantiate(PlantHero) as GameObject);
      VersusScreenView.SetAttachedHeroPrefab(FactionType.Zombie, Instantiate(ZombieHero) as GameObject);

      var plant = Instantiate(ProfileView) as GameObject;
      plant.GetComponent<PvpProfileView>().SetData(PlantProfileData);
      VersusScreenView.SetAttachedProfileIcon(FactionType.Plant, plant);

      var zombie = Instantiate(ProfileView) as GameObject;
      zombie.GetComponent<PvpProfileView>().SetData(ZombieProfileData);
      VersusScreenView.SetAttachedProfileIcon(FactionType.Zombie, zombie);

      // Intro and outro are started one right after the other, so both run in the same frame.
      VersusScreenView.GetComponent<AnimatedScreenTransitionView>().PlayIntro();
      VersusScreenView.GetComponent<AnimatedScreenTransitionView>().PlayOutro();
    }    
  }
}
