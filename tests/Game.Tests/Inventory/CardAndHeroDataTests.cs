/*
 * Loads the game's real card and hero data from the source tree's Assets folder and checks the
 * inventory-based queries over it: set progress counts, unlocked heroes per faction, a hero's
 * color classes and the attack icon for strike abilities. Each data test swaps the engine's data
 * path to those assets through WithShippedAssets, builds the providers as singletons in a bare
 * InjectionBinder holding the test's inventory, and reads the answer from the resolved service.
 * The logger keeps error messages so a test can check what was reported.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.HeroSelect;
using BravoNor.Inventory;
using strange.extensions.injector.impl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Inventory
{
    [Collection("Engine")]
    public class CardAndHeroDataTests
    {
        /// <summary>
        /// Drops every message below ERROR level and keeps ERROR text in Errors, in the order
        /// logged.
        /// </summary>
        private class QuietLogger : ChannelLogger
        {
            public readonly List<string> Errors = new List<string>();
            protected override void Log(string channel, ChannelLoggerLevel level, string message)
            {
                if (level == ChannelLoggerLevel.ERROR) Errors.Add(message);
            }
            protected override void Log(string channel, ChannelLoggerLevel level, MessageCreator creator)
            {
                // The lazy overload builds the message and hands it to the string overload, so
                // errors logged either way end up in Errors.
                Log(channel, level, creator());
            }
        }

        /// <summary>
        /// CallerFilePath supplies this source file's compile-time path; from its folder
        /// tests/Game.Tests/Inventory, three levels up is the repository root, so the result is its
        /// src/Assets, which has to exist there when the tests run.
        /// </summary>
        private static string ShippedAssets([CallerFilePath] string file = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "../../../src/Assets"));
        }

        // The data providers bound as singletons over the shipped data assets, with the inventory set.
        private static InjectionBinder BindWithInventory(PlayerInventory inventory, QuietLogger logger)
        {
            var binder = new InjectionBinder();
            binder.Bind<ChannelLogger>().ToValue(logger);
            binder.Bind<JsonClassDeserializationWrapper>().ToSingleton();
            binder.Bind<CardDataProvider>().To<CardDataMapper>().ToSingleton();
            binder.Bind<HeroDataService>().To<JsonHeroDataService>().ToSingleton();
            binder.Bind<PlayerInventoryHolder>().To<PlayerInventoryHolderImpl>().ToSingleton();
            binder.Bind<PlayerCardsInfoProvider>().To<InventoryBasedPlayerCardsInfoProvider>().ToSingleton();
            binder.Bind<UnlockedHeroesSelector>().To<InventoryBasedUnlockedHeroesSelector>().ToSingleton();
            // Resolving the holder creates the shared singleton, so every provider resolved later
            // reads this inventory.
            binder.GetInstance<PlayerInventoryHolder>().SetLocalPlayerInventory(inventory);
            return binder;
        }

        private static void WithShippedAssets(System.Action test)
        {
            // Both paths are saved so the finally block puts the data path back even when an
            // assertion inside throws, leaving the collection's temporary folder in place for
            // later tests; the persistent path stays as it was.
            string assets = Application.dataPath, persistent = Application.persistentDataPath;
            EngineLoop.Configure(ShippedAssets(), persistent);
            try
            {
                test();
            }
            finally
            {
                EngineLoop.Configure(assets, persistent);
            }
        }

        [Fact]
        public void SetProgressCountsOwnedCopiesOfTheSetUpToTheDeckLimit()
        {
            WithShippedAssets(() =>
            {
                var inventory = new PlayerInventory();
                inventory.Cards[10] = 6;    // Peashooter, basic set: counts 4 towards the playable total
                inventory.Cards[1] = 2;     // Sunflower, basic set
                inventory.Cards[3] = 4;     // another set
                inventory.Cards[100] = 1;   // a superpower
                var info = BindWithInventory(inventory, new QuietLogger())
                    .GetInstance<PlayerCardsInfoProvider>().GetInfoForSet(CardData.RARITY_ZERO_SET);

                // Worked: playable counts each card up to 4 copies, so 4 of the six Peashooters
                // plus 2 Sunflowers is 6; the total counts all eight copies, and the other set's
                // card and the superpower add nothing.
                Assert.Equal(6, info.PlayableCardsOwnedInSet);
                Assert.Equal(8, info.TotalCardsOwnedInSet);
                // More than the two owned cards shows the whole set was read from the assets; a
                // complete set needs four copies of each.
                Assert.True(info.NumberOfDistinctCardsInSet > 2);
                Assert.Equal(4 * info.NumberOfDistinctCardsInSet, info.TotalNumberOfCardsInCompleteSet);
            });
        }

        [Fact]
        public void UnlockedHeroesAreTheOwnedHeroesOfTheFactionAndUnknownHeroesAreSkipped()
        {
            WithShippedAssets(() =>
            {
                var inventory = new PlayerInventory();
                inventory.Heroes["Penelopea"] = 1;
                inventory.Heroes["CptBrainz"] = 1;
                inventory.Heroes["NoSuchHero"] = 1;
                var logger = new QuietLogger();
                var selector = BindWithInventory(inventory, logger).GetInstance<UnlockedHeroesSelector>();

                // Each faction gets only its own owned hero, BOSS gets both, and the unknown hero
                // is left out of every list but logged as an error naming it.
                Assert.Equal(new[] { "Penelopea" }, selector.GetUnlockedHeroes(FactionType.Plants));
                Assert.Equal(new[] { "CptBrainz" }, selector.GetUnlockedHeroes(FactionType.Zombies));
                Assert.Equal(new[] { "Penelopea", "CptBrainz" }, selector.GetUnlockedHeroes(FactionType.BOSS));
                Assert.Contains(logger.Errors, e => e.Contains("NoSuchHero"));
            });
        }

        [Fact]
        public void HeroColorsSplitIntoItsClassesWithoutColorless()
        {
            WithShippedAssets(() =>
            {
                var heroes = BindWithInventory(new PlayerInventory(), new QuietLogger()).GetInstance<HeroDataService>();

                // The hero's Colors value is split into its single classes, with no colorless
                // entry.
                Assert.Equal(new[] { CardColor.Guardian, CardColor.Solar }, CardColorUtils.GetColors(heroes.GetHero("Penelopea").Colors));
            });
        }

        [Fact]
        public void TruestrikeAndStrikeThroughDamageEachShowTheirOwnAttackIcon()
        {
            // Each ability, alone in the list, maps to its own icon type.
            Assert.Equal(BravoNor.Game.CardFrameIconType.Truestrike, BravoNor.Game.AttackIconDecider.GetAttackSpriteType(new List<SpecialAbilityType> { SpecialAbilityType.Truestrike }));
            Assert.Equal(BravoNor.Game.CardFrameIconType.Strikethrough, BravoNor.Game.AttackIconDecider.GetAttackSpriteType(new List<SpecialAbilityType> { SpecialAbilityType.StrikeThroughDamage }));
        }
    }
}
