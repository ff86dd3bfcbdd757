/*
 * Upgrades stored User data in place. It moves tag counters from string keys of the form "TC_"
 * plus a tag name onto the matching UserTag, and it converts NamedDates values that look like
 * milliseconds into seconds. MigrateVersion reports whether anything changed, so the caller knows
 * to save.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Utilities;

namespace BravoNor.Identity
{
    public class UserMigrationUtil
    {
        /// <summary>
        /// Any NamedDates value above this is treated as milliseconds and divided by 1000.
        /// </summary>
        const long BIG_ENOUGH_TO_BE_A_TIMESTAMP_IN_MILLIS = 146430414500L;

        // ReSharper disable once InconsistentNaming
        Dictionary<string, UserTag> Sl1UserTagKeysToUserTag;

        /// <summary>
        /// Built once: every UserTag value is keyed by "TC_" plus its name, so a value Foo gets the
        /// key "TC_Foo".
        /// </summary>
        Dictionary<string, UserTag> UserTagMigrationLookup()
        {
            if (Sl1UserTagKeysToUserTag == null)
            {
                var userTagMigrationLookup = new Dictionary<string, UserTag>();
                var userTags = (UserTag[])Enum.GetValues(typeof(UserTag));
                for (var i = 0; i < userTags.Length; i++)
                {
                    userTagMigrationLookup.Add("TC_{0}".Fmt(userTags[i]), userTags[i]);
                }

                Sl1UserTagKeysToUserTag = userTagMigrationLookup;
            }

            return Sl1UserTagKeysToUserTag;
        }

        public virtual bool MigrateVersion(User user)
        {
            // The non-short-circuit | runs both migrations even when the first one reports a
            // change.
            return MigrateUserTagKeys(user) | MigrateTimestampsInMillisecondsToSeconds(user);
        }

        bool MigrateUserTagKeys(User user)
        {
            var hadChanges = false;
            foreach (var pair in UserTagMigrationLookup())
            {
                if (!user.TagCounters.ContainsKey(pair.Key))
                {
                    continue;
                }

                // The old counter's value passes to Tag under the enum tag, and then the string
                // key is removed, so it cannot migrate twice.
                user.Tag(pair.Value, user.TagCounters[pair.Key]);
                user.TagCounters.Remove(pair.Key);
                hadChanges = true;
            }

            return hadChanges;
        }

        bool MigrateTimestampsInMillisecondsToSeconds(User user)
        {
            // A single value over the threshold triggers a rebuild of the whole map.
            var needsFixing = NamedDatesContainsTimestampInMilliseconds(user);
            if (needsFixing)
            {
                FixNamedDatesInMilliseconds(user);
            }

            return needsFixing;
        }

        bool NamedDatesContainsTimestampInMilliseconds(User user)
        {
            foreach (var pair1 in user.NamedDates)
            {
                foreach (var pair2 in pair1.Value)
                {
                    if (pair2.Value > BIG_ENOUGH_TO_BE_A_TIMESTAMP_IN_MILLIS)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        void FixNamedDatesInMilliseconds(User user)
        {
            var fixedNamedDates = new Dictionary<string, Dictionary<string, long>>();
            foreach (var pair1 in user.NamedDates)
            {
                var dateLookup = new Dictionary<string, long>();
                fixedNamedDates[pair1.Key] = dateLookup;
                foreach (var pair2 in pair1.Value)
                {
                    // For example, 2,000,000,000,000 becomes 2,000,000,000, which is below the
                    // threshold, so a second run changes nothing; values at or below the threshold
                    // are kept.
                    var newValue = pair2.Value > BIG_ENOUGH_TO_BE_A_TIMESTAMP_IN_MILLIS
                        ? pair2.Value / 1000
                        : pair2.Value;
                    dateLookup[pair2.Key] = newValue;
                }
            }

            // The rebuilt dictionaries replace the old ones rather than editing them.
            user.NamedDates = fixedNamedDates;
        }
    }
}
