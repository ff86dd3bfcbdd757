/*
 * Reads come only from the in-memory User, while each tag and date change goes both to that User
 * and to the delta from UserDeltaHolder. Tags are counters under string keys, and dates are epoch
 * seconds kept per kind and name. The tag and date setters change memory only. The stored user is
 * written by Save, ResetCurrentUser and AcceptUserFromServer, and by LoadUser after a migration.
 * AcceptUserFromServer rebuilds the user from the server copy and replays the delta on top.
 */
using System;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;

namespace BravoNor.Identity
{
    /// <summary>
    /// Keeps the user on the device: every change goes into the stored user and into the delta
    /// that the next sync sends. The user is loaded on first use when LoadUser was not called.
    /// </summary>
    public class LocalUserService : UserService
    {
        /// <summary>
        /// Kind keys that keep named dates and promo expirations apart within one date store.
        /// </summary>
        private const string DATES = "NamedDates";
        private const string PROMO_EXPIRATIONS = "PromoExpirations";

        private User CurrentUser;

        [Inject] public UserPersister UserPersister { private get; set; }

        [Inject] public UserDeltaHolder UserDeltaHolder { private get; set; }

        [Inject] public UserMigrationUtil UserMigrationUtil { private get; set; }

        public void LoadUser()
        {
            CurrentUser = UserPersister.LoadOrCreate();
            // Written back only when the migration reports a change.
            if (UserMigrationUtil.MigrateVersion(CurrentUser))
            {
                UserPersister.Write(CurrentUser);
            }
        }

        public bool IsUserLoaded()
        {
            return CurrentUser != null;
        }

        private User GetUser()
        {
            if (!IsUserLoaded())
            {
                LoadUser();
            }
            return CurrentUser;
        }

        public void Tag(UserTag userTag, int counterDelta = 1)
        {
            TagKey(userTag.ToString(), counterDelta);
        }

        public void Tag(DynamicTagType tagType, string tagId, int counterDelta = 1)
        {
            TagKey(DynamicTagKey(tagType, tagId), counterDelta);
        }

        /// <summary>
        /// The same counterDelta goes to the user and to the sync delta, so the delta holds the
        /// change since the last sync rather than the total.
        /// </summary>
        private void TagKey(string tagKey, int counterDelta)
        {
            GetUser().Tag(tagKey, counterDelta);
            UserDeltaHolder.GetUserDelta().Tag(tagKey, counterDelta);
        }

        public int GetTagValue(UserTag userTag)
        {
            return GetTagValue(userTag.ToString());
        }

        public int GetTagValue(DynamicTagType tagType, string tagId)
        {
            return GetTagValue(DynamicTagKey(tagType, tagId));
        }

        private int GetTagValue(string tagKey)
        {
            int value;
            // A missing key leaves value at 0, so an unset tag reads as 0; TagDefined tells the
            // two cases apart.
            GetUser().TagCounters.TryGetValue(tagKey, out value);
            return value;
        }

        private static string DynamicTagKey(DynamicTagType tagType, string tagId)
        {
            // For example, a tag type named X with id "7" gives the key "X_7".
            return tagType + "_" + tagId;
        }

        public void SetDate(NamedDates namedDate, DateTime dateTime)
        {
            SetDate(DATES, namedDate.ToString(), dateTime);
        }

        public DateTime? GetDate(NamedDates namedDate)
        {
            return GetDate(DATES, namedDate.ToString());
        }

        public void SetPromoExpiration(string promoId, DateTime expiration)
        {
            SetDate(PROMO_EXPIRATIONS, promoId, expiration);
        }

        public DateTime? GetPromoExpiration(string promoId)
        {
            return GetDate(PROMO_EXPIRATIONS, promoId);
        }

        private void SetDate(string kind, string name, DateTime dateTime)
        {
            // The cast drops any fraction of a second.
            long seconds = (long)DateTimeUtils.ToEpochTimeSeconds(dateTime);
            GetUser().SetDate(kind, name, seconds);
            UserDeltaHolder.GetUserDelta().SetDate(kind, name, seconds);
        }

        private DateTime? GetDate(string kind, string name)
        {
            long? seconds = GetUser().GetDate(kind, name);
            // A date that was never set gives null rather than the epoch.
            return seconds.HasValue ? DateTimeUtils.Epoch.AddSeconds(seconds.Value) : (DateTime?)null;
        }

        public bool TagDefined(UserTag userTag)
        {
            return GetUser().TagCounters.ContainsKey(userTag.ToString());
        }

        /// <summary>
        /// The server adds counters, so clearing sends the negated value.
        /// </summary>
        public void CheatClearTag(UserTag userTag)
        {
            // The value is read before the removal because the negated value must reach the delta;
            // afterwards TagDefined is false and the value reads 0.
            int value = GetTagValue(userTag);
            UserDeltaHolder.GetUserDelta().Tag(userTag.ToString(), -value);
            GetUser().TagCounters.Remove(userTag.ToString());
            Save();
        }

        public void Save()
        {
            UserPersister.Write(GetUser());
            UserDeltaHolder.Save();
        }

        public void ResetCurrentUser()
        {
            // ClearDelta drops the unsynced changes, so nothing of the old user reaches the next
            // sync.
            CurrentUser = new User();
            UserPersister.Write(CurrentUser);
            UserDeltaHolder.ClearDelta();
        }

        /// <summary>
        /// Changes made since the last sync are still in the delta and are applied on top.
        /// </summary>
        public void AcceptUserFromServer(User userFromServer)
        {
            User user = userFromServer ?? new User();
            user.BatchIdentifier = null;
            User delta = UserDeltaHolder.GetUserDelta();
            // Each pending tag change is applied with Tag and each pending date is set over the
            // server's, so changes made after the batch was sent survive the swap.
            foreach (var pair in delta.TagCounters)
            {
                user.Tag(pair.Key, pair.Value);
            }
            foreach (var kind in delta.NamedDates)
            {
                foreach (var date in kind.Value)
                {
                    user.SetDate(kind.Key, date.Key, date.Value);
                }
            }
            // The delta is not cleared here, so those changes still go out with the next sync.
            CurrentUser = user;
            UserPersister.Write(CurrentUser);
        }
    }
}
