/*
 * Checks two stores that outlast a single call. For local feature toggle overrides, an override
 * set to false is told apart from having no override until it is cleared. The asset bundle group
 * cache returns null for a group never written and otherwise reads back the last JSON written.
 */
using System;
using BravoNor.Common.AssetBundles;
using BravoNor.Utilities;
using UnityEngine;
using Xunit;

namespace Game.Tests.Utilities
{
    [Collection("Engine")]
    public class PersistentDataTests
    {
        /// <summary>
        /// Serializable with public fields so JsonUtility can write it and read it back.
        /// </summary>
        [Serializable]
        public class Group
        {
            public string Name;
            public int Version;
        }

        [Fact]
        public void FeatureToggleOverrideTellsOffApartFromUnsetUntilCleared()
        {
            // Expects no stored override for this key when the test starts.
            Assert.False(LocalFeatureToggleOverrideUtilities.HasOverride("pvp"));

            LocalFeatureToggleOverrideUtilities.SetOverrideValue("pvp", false);
            Assert.True(LocalFeatureToggleOverrideUtilities.HasOverride("pvp"));
            // HasOverride answers true while the value is false, so an explicit off differs from
            // unset.
            Assert.False(LocalFeatureToggleOverrideUtilities.GetOverrideValue("pvp"));
            LocalFeatureToggleOverrideUtilities.SetOverrideValue("pvp", true);
            Assert.True(LocalFeatureToggleOverrideUtilities.GetOverrideValue("pvp"));

            LocalFeatureToggleOverrideUtilities.ClearOverrideValue("pvp");
            Assert.False(LocalFeatureToggleOverrideUtilities.HasOverride("pvp"));
        }

        [Fact]
        public void GroupCacheReadsNothingUntilWrittenThenTheLastWrite()
        {
            // Expects nothing cached for this group when the test starts.
            Assert.Null(AssetBundleGroupCache.Read<Group>("ftue"));

            AssetBundleGroupCache.Write("ftue", JsonUtility.ToJson(new Group { Name = "ftue", Version = 1 }));
            AssetBundleGroupCache.Write("ftue", JsonUtility.ToJson(new Group { Name = "ftue", Version = 2 }));

            // The second write replaces the first, so Version reads 2.
            Assert.Equal(2, AssetBundleGroupCache.Read<Group>("ftue").Version);
            Assert.Null(AssetBundleGroupCache.Read<Group>("other"));
        }
    }
}
