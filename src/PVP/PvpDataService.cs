/*
 * Caches the player's PvpData, loading it from the persister on first access. Updates are written
 * back and followed by PvpDataChangedSignal, and the data they replaced is kept for comparison.
 */
using BravoNor.Engine.Dtos;
namespace BravoNor.PVP {
    public class PvpDataService {

        [Inject]
        public PvpDataPersister Persister { private get; set; }

        [Inject]
        public PvpDataChangedSignal PvpDataChangedSignal { private get; set; }

        private PvpData CachedDataField;

        private PvpData CachedData {
            get {
                if (null == CachedDataField) {
                    CachedDataField = Persister.LoadOrCreate();
                }
                return CachedDataField;
            }
            set {
                CachedDataField = value;
            }
        }

        /// <summary>
        /// Stays null until the first UpdatePvpData call.
        /// </summary>
        private PvpData PreviousData;

        public virtual PvpData GetPvpData() {
            return CachedData;
        }

        public virtual void SavePvpData() {
            PvpData data = GetPvpData();
            Persister.Write(data);
        }

        public virtual void UpdatePvpData(PvpData newData ) {
            // Reading CachedData here may trigger the first load, so PreviousData gets the loaded
            // data rather than null.
            PreviousData = CachedData;
            CachedData = newData;
            Persister.Write(newData);
            PvpDataChangedSignal.Dispatch();
        }

        public virtual PvpData GetPreviousPvpData() {
            // Before any update, this returns the same object as GetPvpData.
            return PreviousData ?? CachedData;
        }
    }
}
