/*
 * Holds at most one in-progress crafting transaction for a single card and passes the crafting
 * screen's queries and buy or sell steps to it. StartCraftTransaction reads the card's crafting
 * prices and the local player's owned count and spark balance, then builds a fresh
 * CraftTransaction. The other methods forward to that transaction, or log and return a fallback
 * value when there is none. CommitCurrentTransaction turns the net change into a CraftCardRequest
 * and dispatches it on CraftCardSignal, and DidCommitCraft blocks a second commit until the
 * completion callback runs. A successful commit clears the transaction, so StartCraftTransaction
 * has to run again before any further buying or selling.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using System;
using System.Diagnostics.CodeAnalysis;
using BravoNor.Inventory;
using BravoNor.Utilities;
using BravoNor.Application;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;

namespace BravoNor.Crafting {
    public class CraftBroker
    {
        [Inject] public PlayerInventoryHolder PlayerInventory { private get; set; }
        [Inject] public CardDataProvider CardDataProvider { private get; set; }
        [Inject] public CraftCardSignal CraftCardSignal { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }
        [Inject] public FeatureTogglesInterface Toggles { private get; set; }

        /// <summary>
        /// The current transaction. It is null before the first StartCraftTransaction and after a
        /// successful commit, and every guarded method checks for that first.
        /// </summary>
        private CraftTransaction Crafter;
        /// <summary>
        /// Set whenever a commit with a nonzero amount is handled, whether or not a request was
        /// dispatched. It is cleared by the request's completion callback, by
        /// ResetCurrentTransaction and by StartCraftTransaction.
        /// </summary>
        private bool DidCommitCraft;

        public CraftBroker()
        {
        }

        public void StartCraftTransaction(int cardId)
        {
            var cardData = CardDataProvider.GetCardData(cardId);
            var inventoryData = PlayerInventory.GetLocalPlayerInventory();
            // Stays 0 when the card is missing from the inventory, so a card the player has never
            // owned starts the transaction at zero.
            var qty = 0;
            inventoryData.Cards.TryGetValue(cardId, out qty);

            // An uncommitted change is only warned about here: the old transaction is then
            // replaced, and its tentative buys or sells are dropped without being sent.
            if (Crafter != null && Crafter.NeedsCommit())
            {
                ChannelLogger.LogWarning("CRAFTING", "Starting a new transaction while one is already in progress!");
            }

            ChannelLogger.LogDebug("CRAFTING", $"Starting new transaction. Player owns {qty} of card {cardId}");
            // The transaction takes a snapshot of the owned count and sparks at this moment, so
            // later inventory changes are not seen until a new transaction starts.
            Crafter = new CraftTransaction( cardId, qty, inventoryData.Sparks, cardData.CraftingBuy, cardData.CraftingSell);
            DidCommitCraft = false;
        }

        public bool IsNetSell()
        {
            if (Crafter == null)
            {
                ChannelLogger.LogDebug("CRAFTING", "CraftBroker acccessed with no in flight transaction");
                return false;
            }
            return Crafter.IsNetSell();
        }

        public bool IsNetBuy()
        {
            if (Crafter == null)
            {
                ChannelLogger.LogDebug("CRAFTING", "CraftBroker acccessed with no in flight transaction");
                return false;
            }
            return Crafter.IsNetBuy();
        }

        public int PostTransactionQuantityOwned()
        {
            if (Crafter == null)
            {
                ChannelLogger.LogDebug("CRAFTING", "CraftBroker acccessed with no in flight transaction");
                return 0;
            }
            return Crafter.PostTransactionQuantityOwned();
        }

        public bool IsCraftable()
        {
            if (Crafter == null)
            {
                ChannelLogger.LogDebug("CRAFTING", "CraftBroker acccessed with no in flight transaction");
                return false;
            }
            return Crafter.IsCraftable();
        }

        public int GetSparkBalance()
        {
            if (Crafter == null)
            {
                ChannelLogger.LogDebug("CRAFTING", "CraftBroker acccessed with no in flight transaction");
                // Returns -1 here, unlike the price getters, which return 0 when there is no
                // transaction.
                return -1;
            }
            return Crafter.GetSparkBalance();
        }

        public int GetBuyPrice()
        {
            if (Crafter == null)
            {
                ChannelLogger.LogDebug("CRAFTING", "CraftBroker acccessed with no in flight transaction");
                return 0;
            }
            return Crafter.GetBuyPrice();   
        }

        /// <summary>
        /// Unlike most other methods, this returns false with no log when there is no transaction.
        /// </summary>
        public bool CanBuy()
        {
            return Crafter != null && Crafter.CanBuy();
        }

        public void TryBuy()
        {
            if (Crafter == null)
            {
                ChannelLogger.LogDebug("CRAFTING", "CraftBroker acccessed with no in flight transaction");
                return;
            }
            Crafter.TryBuy();
        }

        public int GetSellPrice()
        {
            if (Crafter == null)
            {
                ChannelLogger.LogDebug("CRAFTING", "CraftBroker acccessed with no in flight transaction");
                return 0;
            }
            return Crafter.GetSellPrice();
        }

        public bool CanSell()
        {
            return Crafter != null && Crafter.CanSell();
        }

        public void TrySell()
        {
            if (Crafter == null)
            {
                ChannelLogger.LogDebug("CRAFTING", "CraftBroker acccessed with no in flight transaction");
                return;
            }
            Crafter.TrySell();
        }

        public bool NeedsCommit()
        {
            return Crafter != null && Crafter.NeedsCommit();
        }

        public void ResetCurrentTransaction()
        {
            if (Crafter == null)
            {
                ChannelLogger.LogDebug("CRAFTING", "CraftBroker acccessed with no in flight transaction");
                return;
            }
            // Undoes the tentative steps on the same object, so the card, its prices and the
            // starting values stay in place for further edits.
            Crafter.Reset();
            DidCommitCraft = false;
        }

        /// <summary>
        /// The callback only runs when a request is actually dispatched. A zero net change, the
        /// crafting toggle being off, or a commit already in flight all return without invoking it.
        /// </summary>
        public void CommitCurrentTransaction(Action<bool> onCompletionArgIsSuccess)
        {
            if (DidCommitCraft)
            {
                ChannelLogger.LogDebug("CRAFTING", "CommitCurrentTransaction called while a transaction is already in flight!");
                return;
            }
            if (Crafter == null)
            {
                ChannelLogger.LogDebug("CRAFTING", "CraftBroker acccessed with no in flight transaction");
                return;
            }
            // The amount is the net signed change. For example, buying twice and then selling once
            // gives 1, and selling twice gives -2.
            var dto = Crafter.GetResults();
            if (dto.amount != 0)
            {
                // With the toggle off, nothing is sent and the callback never fires, but the
                // commit is still marked as in flight below.
                if (!Toggles.IsEnabled("EnableCrafting"))
                {
                    ChannelLogger.LogVerbose("CRAFTING", "Trying to commit a transaction while the Crafting toggle is disabled!");
                }
                else
                {
                    CraftCardSignal.Dispatch( new CraftCardRequest
                    {
                        Dto = dto,
                        OnCompletionArgIsSuccess = (bool success) =>
                        {
                            // Clearing the flag allows another commit. On failure the transaction
                            // is kept, so the player can retry or reset.
                            DidCommitCraft = false;
                            if (success)
                            {
                                Crafter = null;
                            }                            
                            onCompletionArgIsSuccess?.Invoke(success);
                        }
                    });
                }
               
                // Blocks repeated commits until the completion callback clears the flag.
                DidCommitCraft = true;
            }
        }
        
    }
}
