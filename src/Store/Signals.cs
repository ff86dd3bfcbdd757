/*
 * Signals and a command that open the store focused on a silver pack SKU. If the store is visible
 * and has its offers, the command dispatches the focus signal at once. Otherwise it opens the
 * store on Packs and polls each frame until both conditions hold, staying retained until then.
 */
using System.Collections;
using UnityEngine;
using Signal = strange.extensions.signal.impl.Signal;

namespace BravoNor.Store
{
    public class ShowStoreAtSilverPackSkuSignal : Signal { }
    public class FocusOnSilverPackSkuSignal : Signal { }

    public class ShowStoreAtSilverPackSkuCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public ShowStoreSignal ShowStoreSignal { private get; set; }

        [Inject]
        public Engine.Utilities.IRoutineRunner IRoutineRunner { private get; set; }

        [Inject]
        public PersistentStoreModel PersistentStoreModel { private get; set; }

        [Inject]
        public FocusOnSilverPackSkuSignal FocusOnSilverPackSkuSignal { private get; set; }

        public override void Execute()
        {
            if (PersistentStoreModel.PersistentStoreVisible && !PersistentStoreModel.IsWaitingForOffers)
            {
                FocusOnSilverPackSkuSignal.Dispatch();
                return;
            }

            // Retain keeps the command alive across frames until Release runs after the focus
            // signal is dispatched.
            Retain();
            ShowStoreSignal.Dispatch(StoreTab.Packs);
            IRoutineRunner.StartCoroutine(WaitForStoreRoutine());
        }

        private IEnumerator WaitForStoreRoutine()
        {
            // Polled once per frame, and the loop keeps waiting for as long as either condition
            // fails.
            while (!PersistentStoreModel.PersistentStoreVisible ||
                    PersistentStoreModel.IsWaitingForOffers)
            {
                yield return null;
            }

            FocusOnSilverPackSkuSignal.Dispatch();
            Release();
        }
    }
}
