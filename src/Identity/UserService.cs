/*
 * Loads, tags and saves user state: integer tag counters keyed by a UserTag or by a dynamic tag
 * type and id, named dates, and per-promo expiry times.
 */
using System;
using BravoNor.Engine.Data;

namespace BravoNor.Identity 
{
    public interface UserService
    {
        void LoadUser();

        bool IsUserLoaded();

        /// <summary>
        /// Both Tag overloads default counterDelta to 1 when it is left out, and each matches the
        /// GetTagValue overload that uses the same key.
        /// </summary>
        void Tag(UserTag userTag, int counterDelta = 1);

        void Tag(DynamicTagType tagType, string tagId, int counterDelta = 1);

        int GetTagValue(UserTag userTag);

        int GetTagValue(DynamicTagType tagType, string tagId);

        void SetDate(NamedDates namedDate, DateTime dateTime);

        /// <summary>
        /// The nullable return leaves room for a date that was never set.
        /// </summary>
        DateTime? GetDate(NamedDates namedDate);

        void SetPromoExpiration(string promoId, DateTime expiration);

        DateTime? GetPromoExpiration(string promoId);

        bool TagDefined(UserTag userTag);

        void CheatClearTag(UserTag userTag);

        void Save();

        void ResetCurrentUser();

        void AcceptUserFromServer(User userFromServer);
    }
}
