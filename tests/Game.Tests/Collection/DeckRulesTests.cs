/*
 * Checks the deck rules of DeckEditorDeckValidator for a Penelopea deck. Each Check builds its own
 * InjectionBinder with card, hero and logger services inside WithShippedAssets, so card and hero
 * data load from src/Assets and the engine path is restored afterwards. The cases start from forty
 * cards (four copies of each of the ten cards) and change one card at a time.
 */
using System.Collections.Generic;
using System.Linq;
using BravoNor.Common;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using strange.extensions.injector.impl;
using Xunit;
using Validity = BravoNor.Core.DeckEditor.DeckEditorDeckValidator.DeckValidity;

namespace Game.Tests.Collection
{
    [Collection("Engine")]
    public class DeckRulesTests
    {
        // Penelopea (Guardian, Solar) owns four of each of her ten basic-set and gold cards.
        private static readonly int[] PenelopeaCards = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 12 };

        /// <summary>
        /// With no inventory given, the player owns four copies of each card in PenelopeaCards. The
        /// result is assigned inside the callback and returned after it has run.
        /// </summary>
        private static Validity Check(IEnumerable<int> deck, PlayerInventory inventory = null)
        {
            Validity validity = Validity.Valid;
            CollectionTestAssets.WithShippedAssets(() =>
            {
                var binder = new InjectionBinder();
                binder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton();
                binder.Bind<JsonClassDeserializationWrapper>().ToSingleton();
                binder.Bind<CardDataProvider>().To<CardDataMapper>().ToSingleton();
                binder.Bind<HeroDataService>().To<JsonHeroDataService>().ToSingleton();
                binder.Bind<DeckEditorDeckValidator>().ToSingleton();
                if (inventory == null)
                {
                    inventory = new PlayerInventory();
                    foreach (int cardId in PenelopeaCards)
                    {
                        inventory.Cards[cardId] = 4;
                    }
                }
                // 40 is the deck size the validator is asked to require.
                validity = binder.GetInstance<DeckEditorDeckValidator>()
                    .GetValidityOfDeck("Penelopea", new DeckData { MainDeckCardIds = deck.ToList() }, 40, inventory);
            });
            return validity;
        }

        [Fact]
        public void ADeckIsValidOnlyWithFortyOwnedCardsOfTheHerosClassesAtFourCopiesEach()
        {
            List<int> full = PenelopeaCards.SelectMany(id => Enumerable.Repeat(id, 4)).ToList();

            Assert.Equal(Validity.Valid, Check(full));
            // Skip(1) drops one copy of card 1, leaving 39. Each later case appends one card to
            // get back to 40, so only the appended card decides the result. Appending 12 makes
            // five copies of card 12.
            Assert.Equal(Validity.TooFewCards, Check(full.Skip(1)));
            Assert.Equal(Validity.CardNotAllowedForHero, Check(full.Skip(1).Append(10)));    // Peashooter is MegaGro
            Assert.Equal(Validity.CardNotAllowedForHero, Check(full.Skip(1).Append(100)));   // a superpower
            Assert.Equal(Validity.TooManyCopiesOfCard, Check(full.Skip(1).Append(12)));
            var oneShort = new PlayerInventory();
            foreach (int cardId in PenelopeaCards)
            {
                // Owning three copies of card 5 while the deck holds four gives CardNotOwned.
                oneShort.Cards[cardId] = cardId == 5 ? 3 : 4;
            }
            Assert.Equal(Validity.CardNotOwned, Check(full, oneShort));
        }
    }
}
