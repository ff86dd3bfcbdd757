using BravoNor.Engine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace BravoNor.PVP
{
    /// <summary>
    /// The PvP screen: the casual and ranked buttons, the faction choice with each faction's deck,
    /// the player's rank badge and the play button.
    /// </summary>
    public class PvpModeSelectView : View
    {
        public PvpModeNavigationView ModeNavigation;
        public PvpFactionSelectView FactionSelect;
        public PvpProfileInstantiatingView Profile;
        public Button PlayButton;

        public readonly Signal<PvpMode> ModeChosenSignal = new Signal<PvpMode>();
        public readonly Signal PlaySignal = new Signal();
        public readonly Signal ReadySignal = new Signal();

        protected override void Awake()
        {
            base.Awake();
            ModeNavigation.CasualButton.onClick.AddListener(() => ModeChosenSignal.Dispatch(PvpMode.Casual));
            ModeNavigation.RankedButton.onClick.AddListener(() => ModeChosenSignal.Dispatch(PvpMode.Ranked));
            FactionSelect.PlantButton.onClick.AddListener(FactionSelect.SelectPlants);
            FactionSelect.ZombieButton.onClick.AddListener(FactionSelect.SelectZombies);
            PlayButton.onClick.AddListener(PlaySignal.Dispatch);
        }

        /// <summary>
        /// Ready once every part of the screen has woken.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            ReadySignal.Dispatch();
        }

        public void SetMode(PvpMode mode)
        {
            ModeNavigation.SetMode(mode);
            FactionSelect.SetMode(mode);
        }

        public void SetPlayEnabled(bool isEnabled)
        {
            PlayButton.interactable = isEnabled;
        }
    }
}
