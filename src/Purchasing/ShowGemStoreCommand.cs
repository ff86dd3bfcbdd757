/*
 * Opens the out-of-currency store for a SKU the player tried to buy. ShowGemStoreSignal carries
 * the Sku and an Action; these are injected into the command and copied onto an
 * OutOfCurrencyStoreLoadableScreen before it is overlaid. As each prefab of that screen is
 * instantiated, the SKU and action are passed on to its OutOfCurrencyStoreView. Once the screen
 * has loaded, it requests store content and then reports itself ready.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Store;
using strange.extensions.signal.impl;
using System;
using ValidationAndParsing;

namespace BravoNor.Purchasing
{
    public class ShowGemStoreSignal : Signal<Sku, Action> {}

    public class ShowGemStoreCommand : HeroesCommand
    {
        public const string GATS_OFFER_COUNT_PROPERTY = "OocOfferCount";
        public const int GATS_OFFER_COUNT_DEFAULT = 2;

        [Inject]
        public Sku AttemptedSku { private get; set; }
        [Inject]
        public Action ActionFromSignal { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public OutOfCurrencyStoreLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.AttemptedSku = AttemptedSku;
            Screen.ActionFromSignal = ActionFromSignal;
            Screen.PrefabPaths.Add("Prefabs/UI/Store/OutOfCurrencyStore");
            Screen.Name = "OutOfCurrencyStore";
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }

    public class OutOfCurrencyStoreLoadableScreen : PrefabListLoadableScreen
    {
        public Sku AttemptedSku;
        public Action ActionFromSignal;

        [Inject]
        public RequestStoreContentSignal RequestStoreContentSignal { private get; set; }

        /// <summary>
        /// Prefabs without an OutOfCurrencyStoreView component are left untouched.
        /// </summary>
        protected override void PrefabInstantiated(string prefabPath, UnityEngine.GameObject instantiatedObject)
        {
            var screen = instantiatedObject.GetComponent<OutOfCurrencyStoreView>();
            if(null != screen)
            {
                screen.AttemptedSku = AttemptedSku;
                screen.ActionFromSignal = ActionFromSignal;
            }
        }

        public override void OnScreenLoaded()
        {
            // The content request is dispatched before the ready notification, so it is already
            // under way when the screen reports ready.
            RequestStoreContentSignal.Dispatch();
            SendScreenReadyNotification();
        }
    }
}
