/*
 * Merging writes the added entries into the base table and returns that same instance. An added
 * value wins a clashing key: ping goes from 10 to 42, region stays "eu", loss is added, three
 * entries.
 */
using System.Collections;
using BravoNor.CopernicusEvents;
using Xunit;

namespace Game.Tests.CopernicusEvents
{
    public class HashtableMergerTests
    {
        [Fact]
        public void AddedValuesWinClashesAndLandInTheBaseTable()
        {
            var stats = new Hashtable { { "ping", 10 }, { "region", "eu" } };

            Hashtable merged = HashtableMerger.Merge(new Hashtable { { "ping", 42 }, { "loss", 0.5 } }, stats);

            Assert.Same(stats, merged);
            Assert.Equal(3, merged.Count);
            Assert.Equal((42, "eu", 0.5), ((int)merged["ping"], (string)merged["region"], (double)merged["loss"]));
        }
    }
}
