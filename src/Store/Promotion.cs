/*
 * Holds a promotion's id, its local-note config and localization keys, its expiration and a
 * started flag. StoreOffers orders promoted offers by Expiration and then by Id.
 */
using System;

namespace BravoNor.Store
{
    public class Promotion {
        public string Id;
        public string LocalNoteConfigKey;
        public string LocalNoteLocKey;
        /// <summary>
        /// StoreOffers compares this with DateTime.UtcNow and drops promotions at or past that
        /// moment.
        /// </summary>
        public DateTime Expiration;
        public bool HasStarted;

        public override string ToString()
        {
            return string.Format("Id: {0}, LocalNoteConfigKey: {1}, LocalNoteLocKey: {2}, Expiration: {3}, HasStarted: {4}", Id, LocalNoteConfigKey, LocalNoteLocKey, Expiration, HasStarted);
        }
    }
}
