// Part of the game server stand-in: one persona's data (user, inventory, purchases, quests) and what each request does to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// Field names follow the client's data classes (the inventory's, PlayerInventoryDto's). Syncs apply a batch once, even when it is
    /// sent again. Craft prices come from the project's card data (Resources/DataAssets/Cards.json:
    /// Id, CraftingBuy, CraftingSell). Paid goods are never granted: the billing service here
    /// answers every receipt unpaid.
    /// </summary>
    public class PlayerData
    {
        private const string CHAIN_COMPLETED = "Completed";
        private const string CHAIN_ACTIVE = "Active";

        public readonly JObject User = new JObject { ["TagCounters"] = new JObject(), ["NamedDates"] = new JObject() };
        public readonly JObject Inventory = new JObject
        {
            ["cards"] = new JObject(), ["heroes"] = new JObject(), ["sparks"] = 0, ["silverAcquired"] = 0, ["silverSpent"] = 0,
            ["gemsEarned"] = 0, ["gemsPurchased"] = 0, ["unopenedPacks"] = new JArray(), ["installTime"] = Now()
        };
        public readonly JObject PurchaseHistory = new JObject { ["ProductPurchaseCounts"] = new JObject(), ["LifetimeCashSpend"] = 0, ["LastCashPurchase"] = 0 };
        public readonly JArray RefusedReceipts = new JArray();
        public readonly JArray Quests = new JArray();
        public readonly JObject Chains = new JObject();
        public readonly HashSet<string> CompletedQuests = new HashSet<string>();
        public long NextAvailable;

        private readonly HashSet<string> AppliedBatches = new HashSet<string>();
        private readonly Dictionary<string, JObject> CardsById = new Dictionary<string, JObject>();
        private readonly QuestDefinitions QuestDefinitions;
        private readonly StoreCatalog StoreCatalog;

        public PlayerData(string assetsPath)
        {
            QuestDefinitions = new QuestDefinitions(assetsPath);
            StoreCatalog = new StoreCatalog(assetsPath);
            string cards = Path.Combine(assetsPath ?? string.Empty, "Resources", "DataAssets", "Cards.json");
            if (File.Exists(cards))
            {
                foreach (JObject card in JArray.Parse(File.ReadAllText(cards)).OfType<JObject>())
                {
                    CardsById[(string)Get(card, "Id")] = card;
                }
            }
        }

        public static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public JToken GetPlayerInfo()
        {
            return new JObject { ["PurchaseHistorySummary"] = PurchaseHistory.DeepClone() };
        }

        /// <summary>
        /// Tag counters in the delta are added; every other value replaces the held one.
        /// </summary>
        public JToken SyncUser(JObject delta, string batch)
        {
            if (FirstTime(batch))
            {
                foreach (JProperty property in delta.Properties().Where(p => !Is(p.Name, "BatchIdentifier")))
                {
                    Merge(User, property.Name, property.Value, Is(property.Name, "TagCounters"));
                }
            }
            return User;
        }

        public string DisplayName;

        /// <summary>
        /// When the persona last signed in, in seconds since 1970.
        /// </summary>
        public long LastPlayed;

        public readonly JObject Pvp = new JObject { ["Rank"] = 0, ["Stars"] = 0, ["StreakStars"] = 0 };

        /// <summary>
        /// The client's PvP standing replaces the held one; the answer is the held standing.
        /// </summary>
        public JToken SyncPvp(JObject standing)
        {
            foreach (JProperty property in standing.Properties())
            {
                Merge(Pvp, property.Name, property.Value, false);
            }
            return Pvp;
        }

        /// <summary>
        /// Counts in the delta are added and packs appended. Purchased gems only come from a
        /// purchase commit, so the client cannot add them here.
        /// </summary>
        public JToken SyncInventory(JObject delta, string batch)
        {
            if (FirstTime(batch))
            {
                foreach (JProperty property in delta.Properties().Where(p => !Is(p.Name, "installTime") && !Is(p.Name, "gemsPurchased") && !Is(p.Name, "BatchIdentifier")))
                {
                    Merge(Inventory, property.Name, property.Value, true);
                }
            }
            return Inventory;
        }

        /// <summary>
        /// The player's decks, by deck id, as the client's PlayerDeck fields.
        /// </summary>
        public readonly JObject Decks = new JObject();

        /// <summary>
        /// Each deck in the delta replaces the held deck of its Id, or removes it when Deleted;
        /// answers every held deck.
        /// </summary>
        public JToken SyncDecks(JObject delta, string batch)
        {
            if (FirstTime(batch))
            {
                foreach (JObject deck in (Get(delta, "Decks") as JArray ?? new JArray()).OfType<JObject>())
                {
                    string id = (string)Get(deck, "Id");
                    if (string.IsNullOrEmpty(id))
                    {
                        throw new ServerError(400, "InvalidParameter", "A deck needs an Id");
                    }
                    Decks.Remove(id);
                    if (!((bool?)Get(deck, "Deleted") ?? false))
                    {
                        Decks[id] = deck.DeepClone();
                    }
                }
            }
            return new JObject { ["Decks"] = new JArray(Decks.Properties().Select(p => p.Value.DeepClone())) };
        }

        public JToken ClearUnviewedPacks()
        {
            Inventory["unopenedPacks"] = new JArray();
            return new JObject();
        }

        /// <summary>
        /// The receipt is kept, and refused: the billing service reports it unpaid.
        /// </summary>
        public JToken CommitCashPurchase(JObject receipt)
        {
            RefusedReceipts.Add(receipt);
            throw new ServerError(402, "READ_VERIFY", "The billing service reports this receipt unpaid");
        }

        /// <summary>
        /// Spends the cost of Sku (the catalog's for a catalog gem SKU, else GemCost), earned gems
        /// first, grants the SKU's product and counts its purchase.
        /// </summary>
        public JToken CommitGemsPurchase(JObject request)
        {
            string sku = (string)Get(request, "Sku");
            int cost = (int?)Get(request, "GemCost") ?? -1;
            if (string.IsNullOrEmpty(sku) || cost < 0)
            {
                throw new ServerError(400, "InvalidParameter", "A gem purchase needs Sku and GemCost");
            }
            JObject catalogSku = StoreCatalog.FindSku(sku);
            if (catalogSku != null && (string)catalogSku["Currency"] != "GEMS")
            {
                throw new ServerError(400, "InvalidParameter", sku + " is not sold for gems");
            }
            cost = catalogSku == null ? cost : (int)catalogSku["Cost"];
            int earned = (int)Inventory["gemsEarned"];
            int purchased = (int)Inventory["gemsPurchased"];
            if (earned + purchased < cost)
            {
                throw new ServerError(400, "INSUFFICIENT_FUNDS", "Needs " + cost + " gems, holds " + (earned + purchased));
            }
            int fromEarned = Math.Min(earned, cost);
            Inventory["gemsEarned"] = earned - fromEarned;
            Inventory["gemsPurchased"] = purchased - (cost - fromEarned);
            string product = catalogSku == null ? sku : (string)catalogSku["ProductId"];
            StoreCatalog.Grant(Inventory, product, CardsById.Values);
            var counts = (JObject)PurchaseHistory["ProductPurchaseCounts"];
            counts[product] = ((int?)counts[product] ?? 0) + 1;
            JObject result = (JObject)PurchaseHistory.DeepClone();
            result["SuccessCode"] = "Success";
            return result;
        }

        public JToken Craft(JObject request, bool buy)
        {
            string cardId = (string)Get(request, "cardId");
            int amount = (int?)Get(request, "amount") ?? 0;
            JObject card;
            if (cardId == null || amount <= 0 || !CardsById.TryGetValue(cardId, out card))
            {
                throw new ServerError(400, "InvalidParameter", "No craftable card " + cardId + " x" + amount);
            }
            var cards = (JObject)Inventory["cards"];
            int owned = (int?)cards[cardId] ?? 0;
            int sparks = (int)Inventory["sparks"];
            int price = (int)Get(card, buy ? "CraftingBuy" : "CraftingSell") * amount;
            if (buy && sparks < price)
            {
                throw new ServerError(400, "INSUFFICIENT_FUNDS", "Needs " + price + " sparks, holds " + sparks);
            }
            if (!buy && owned < amount)
            {
                throw new ServerError(400, "InvalidParameter", "Holds " + owned + " of card " + cardId);
            }
            cards[cardId] = owned + (buy ? amount : -amount);
            Inventory["sparks"] = sparks + (buy ? -price : price);
            return new JObject { ["sparksGained"] = buy ? 0 : price, ["sparksSpent"] = buy ? price : 0 };
        }

        /// <summary>
        /// When the next quests are due, the held quests are topped up to the asked maxQuests. Each
        /// owned hero with a chain and none held starts it.
        /// </summary>
        public JToken GetActiveQuests(JObject request)
        {
            if (NextAvailable <= Now())
            {
                AwardQuests((int?)Get(request, "maxQuests") ?? 0, null);
            }
            foreach (string heroId in QuestDefinitions.GetChainHeroIds().Where(h => Inventory["heroes"][h] != null && Chains[h] == null))
            {
                Chains[heroId] = new JObject { ["Status"] = CHAIN_ACTIVE, ["Active"] = NewQuest(QuestDefinitions.GetNextChainQuest(heroId, null)) };
            }
            return AwardedQuests();
        }

        /// <summary>
        /// The sent progress of each held quest replaces its held progress.
        /// </summary>
        public JToken ProgressQuests(JObject request, string batch)
        {
            if (FirstTime(batch))
            {
                foreach (JObject progress in (Get(request, "QuestProgress") as JArray ?? new JArray()).OfType<JObject>())
                {
                    JObject quest = FindQuest((string)Get(progress, "QuestId"));
                    if (quest != null)
                    {
                        quest["Progress"] = Get(progress, "Progress")?.DeepClone() ?? new JArray();
                    }
                }
            }
            return AwardedQuests();
        }

        /// <summary>
        /// Grants the quest's rewards. A hero chain quest moves its chain to the next quest, or
        /// completes the chain after its last.
        /// </summary>
        public JToken CompleteQuest(string questId)
        {
            JObject quest = FindQuest(questId);
            if (quest == null)
            {
                throw new ServerError(400, "InvalidParameter", "Quest " + questId + " is not active");
            }
            GrantRewards(QuestDefinitions.GetRewards(questId));
            JProperty chain = Chains.Properties().FirstOrDefault(p => (string)p.Value["Active"]?["Id"] == questId);
            RemoveQuest(questId, CHAIN_COMPLETED);
            string nextQuest = chain == null ? null : QuestDefinitions.GetNextChainQuest(chain.Name, questId);
            if (nextQuest != null)
            {
                Chains[chain.Name] = new JObject { ["Status"] = CHAIN_ACTIVE, ["Active"] = NewQuest(nextQuest) };
            }
            CompletedQuests.Add(questId);
            return new JObject();
        }

        public JToken RefreshQuest(string questId)
        {
            if (FindQuest(questId) == null)
            {
                throw new ServerError(400, "InvalidParameter", "Quest " + questId + " is not active");
            }
            RemoveQuest(questId, CHAIN_ACTIVE);
            AwardQuests(Quests.Count + 1, questId);
            return AwardedQuests();
        }

        public JToken CheatQuests(string questId, string minutesTillNext)
        {
            if (!string.IsNullOrEmpty(questId) && FindQuest(questId) == null)
            {
                Quests.Add(NewQuest(questId));
            }
            int minutes;
            if (int.TryParse(minutesTillNext, out minutes))
            {
                NextAvailable = Now() + minutes * 60000L;
            }
            return AwardedQuests();
        }

        public JToken GrantHeroChain(string heroId, string questId)
        {
            if (string.IsNullOrEmpty(heroId) || string.IsNullOrEmpty(questId))
            {
                throw new ServerError(400, "InvalidParameter", "heroId and questId are needed");
            }
            Chains[heroId] = new JObject { ["Status"] = CHAIN_ACTIVE, ["Active"] = NewQuest(questId) };
            return new JObject();
        }

        public JToken ResetHeroChains()
        {
            Chains.RemoveAll();
            return new JObject();
        }

        /// <summary>
        /// Without a time set by a cheat, the next quests come at the next UTC midnight.
        /// </summary>
        private JObject AwardedQuests()
        {
            if (NextAvailable <= Now())
            {
                NextAvailable = new DateTimeOffset(DateTime.UtcNow.Date.AddDays(1)).ToUnixTimeMilliseconds();
            }
            return new JObject { ["Quests"] = Quests.DeepClone(), ["Chains"] = Chains.DeepClone(), ["NextAvailable"] = NextAvailable };
        }

        private JObject NewQuest(string questId)
        {
            return new JObject { ["Id"] = questId, ["Progress"] = new JArray(), ["ClaimToken"] = Guid.NewGuid().ToString(), ["Rewards"] = QuestDefinitions.GetRewards(questId).DeepClone() };
        }

        /// <summary>
        /// Adds normal quests not held (nor except), in id order, until count are held.
        /// </summary>
        private void AwardQuests(int count, string except)
        {
            foreach (string questId in QuestDefinitions.GetAwardableQuestIds().Where(q => q != except && FindQuest(q) == null).ToList())
            {
                if (Quests.Count >= count)
                {
                    return;
                }
                Quests.Add(NewQuest(questId));
            }
        }

        /// <summary>
        /// gems, silver and sparks are added to the inventory, each pack id becomes an unopened
        /// pack and cardId one more copy of that card.
        /// </summary>
        private void GrantRewards(JObject rewards)
        {
            Inventory["gemsEarned"] = (int)Inventory["gemsEarned"] + ((int?)rewards["gems"] ?? 0);
            Inventory["silverAcquired"] = (int)Inventory["silverAcquired"] + ((int?)rewards["silver"] ?? 0);
            Inventory["sparks"] = (int)Inventory["sparks"] + ((int?)rewards["sparks"] ?? 0);
            foreach (JToken pack in rewards["pack"] as JArray ?? new JArray())
            {
                ((JArray)Inventory["unopenedPacks"]).Add(new JObject { ["PackTypeId"] = pack.DeepClone() });
            }
            string cardId = (string)rewards["cardId"];
            if (cardId != null)
            {
                var cards = (JObject)Inventory["cards"];
                cards[cardId] = ((int?)cards[cardId] ?? 0) + 1;
            }
        }

        private JObject FindQuest(string questId)
        {
            return Quests.OfType<JObject>().Concat(Chains.Properties().Select(p => p.Value["Active"] as JObject))
                .FirstOrDefault(q => q != null && (string)q["Id"] == questId);
        }

        private void RemoveQuest(string questId, string chainStatus)
        {
            foreach (JObject quest in Quests.OfType<JObject>().Where(q => (string)q["Id"] == questId).ToList())
            {
                quest.Remove();
            }
            foreach (JProperty chain in Chains.Properties().Where(p => (string)p.Value["Active"]?["Id"] == questId))
            {
                chain.Value["Active"] = null;
                chain.Value["Status"] = chainStatus;
            }
        }

        private bool FirstTime(string batch)
        {
            return string.IsNullOrEmpty(batch) || AppliedBatches.Add(batch);
        }

        /// <summary>
        /// Objects merge key by key; with add, numbers are added and arrays appended, otherwise
        /// values replace.
        /// </summary>
        private static void Merge(JObject target, string name, JToken value, bool add)
        {
            JProperty held = target.Properties().FirstOrDefault(p => Is(p.Name, name));
            if (held == null)
            {
                target[name] = value.DeepClone();
            }
            else if (held.Value is JObject heldObject && value is JObject valueObject)
            {
                foreach (JProperty property in valueObject.Properties())
                {
                    Merge(heldObject, property.Name, property.Value, add);
                }
            }
            else if (add && held.Value.Type == JTokenType.Integer && value.Type == JTokenType.Integer)
            {
                held.Value = (long)held.Value + (long)value;
            }
            else if (add && held.Value is JArray heldArray && value is JArray valueArray)
            {
                foreach (JToken item in valueArray)
                {
                    heldArray.Add(item.DeepClone());
                }
            }
            else
            {
                held.Value = value.DeepClone();
            }
        }

        private static JToken Get(JObject obj, string name)
        {
            return obj.GetValue(name, StringComparison.OrdinalIgnoreCase);
        }

        private static bool Is(string name, string expected)
        {
            return string.Equals(name, expected, StringComparison.OrdinalIgnoreCase);
        }
    }
}
