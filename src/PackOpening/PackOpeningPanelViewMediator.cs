/*
 * Fills the panel with one line per item of a set pack, in content order: heroes by their Id, and
 * other items by the PrefabName of the card data found for their Id.
 */
using System.Linq;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;
using strange.extensions.mediation.impl;

namespace BravoNor.PackOpening
{
    /// <summary>
    /// Names a pack's cards by their card data; heroes by their id.
    /// </summary>
    public class PackOpeningPanelViewMediator : Mediator
    {
        [Inject]
        public PackOpeningPanelView View { private get; set; }
        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        public override void OnRegister()
        {
            View.PackSetSignal.AddListener(HandlePackSet);
        }

        public override void OnRemove()
        {
            View.PackSetSignal.RemoveListener(HandlePackSet);
        }

        private void HandlePackSet(UnopenedBoosterPack pack)
        {
            // A card Id that is not an integer makes int.Parse throw, and the panel text is not
            // updated.
            View.ShowContents(pack.Contents.Select(item => item.IsHero ? item.Id : CardDataProvider.GetCardData(int.Parse(item.Id)).PrefabName).ToList());
        }
    }
}
