/*
 * Sends one gem-currency event for each PvP rank-up and tier-up reward that grants gems, with
 * balances computed from the local player's inventory. Rank-up goes first, and its returned earned
 * balance is passed to tier-up, so the second event already counts the first grant's gems. The
 * purchased balance is passed through unchanged.
 */
using System;
using strange.extensions.injector.api;
using BravoNor.CopernicusEvents;
using BravoNor.Engine.Data;
using BravoNor.GameOver;
using BravoNor.Inventory;
using UnityEngine;

namespace BravoNor.PVP
{
    public class PvpRewardsMetricsSender
    {
        [Inject]
        public PvpRewardsService PvpRewardsService { private get; set; }

        [Inject]
        public SendCopernicusGameCurrencyEventSignal SendCopernicusGameCurrencyEventSignal { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        public virtual void SendMetrics()
        {
            PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            var earnedGemsBalance = inventory.GemsEarned;
            var purchasedGemsBalance = inventory.GemsPurchased;
            // Example: 100 earned, 20 purchased, 10 rank-up gems and 5 tier-up gems give a rank-up
            // event with earned 110 and total 130, then a tier-up event with earned 115 and total
            // 135.
            earnedGemsBalance = SendMetricsForRewardsWithGems(PvpRewardsService.RankUpRewards, CopernicusGameCurrencySource.PvpRankUp, earnedGemsBalance, purchasedGemsBalance);
            SendMetricsForRewardsWithGems(PvpRewardsService.TierUpRewards, CopernicusGameCurrencySource.PvpTierUp, earnedGemsBalance, purchasedGemsBalance);
        }

        private int SendMetricsForRewardsWithGems(Rewards rewards, CopernicusGameCurrencySource source, int earnedGemsBalance, int purchasedGemsBalance)
        {
            // A null reward, or one with no gems, sends nothing and returns the balance unchanged,
            // so the next call starts from it.
            if(rewards == null || rewards.Gems == 0)
            {
                return earnedGemsBalance;
            }
            var newEarnedBalance = rewards.Gems + earnedGemsBalance;
            var gemsEvent = new CopernicusGameCurrencyEvent
            {
                Amount = rewards.Gems,
                CurrentBalanceAfterEvent = newEarnedBalance + purchasedGemsBalance,
                Source = source,
                TotalGrindGemsBalanceAfterEvent = newEarnedBalance,
                TotalPurchasedGemsBalanceAfterEvent = purchasedGemsBalance,
                Type = CopernicusGameCurrencyType.Gem,
                SubType = string.Empty,
            };
            SendCopernicusGameCurrencyEventSignal.Dispatch(gemsEvent);
            return newEarnedBalance;
        }
    }
}
