/*
 * Holds pending user changes in memory. They are loaded lazily from UserDeltaPersister on first
 * use, migrated, and saved at once if migration changed anything. ClearDelta replaces them with an
 * empty User and persists that.
 */
using BravoNor.Engine.Data;
using BravoNor.Utilities;

namespace BravoNor.Identity
{
    public class UserDeltaHolder
    {
        User UserDelta;

        [Inject] public UserDeltaPersister UserDeltaPersister { get; set; }

        [Inject] public UserMigrationUtil UserMigrationUtil { get; set; }

        public virtual bool NeedsSync()
        {
            return GetOrCreateUserDelta().NeedsSync();
        }

        public virtual User GetUserDelta()
        {
            return GetOrCreateUserDelta();
        }

        public virtual void ClearDelta()
        {
            UserDelta = new User();
            UserDeltaPersister.Write(UserDelta);
        }

        public virtual void Save()
        {
            UserDeltaPersister.Write(GetOrCreateUserDelta());
        }

        User GetOrCreateUserDelta()
        {
            // Loaded only once; later calls return the same object, so callers' edits to it
            // persist only through Save or ClearDelta.
            if (UserDelta == null)
            {
                UserDelta = UserDeltaPersister.LoadOrCreate();
                if (UserMigrationUtil.MigrateVersion(UserDelta))
                {
                    Save();
                }
            }

            return UserDelta;
        }
    }
}
