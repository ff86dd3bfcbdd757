/*
 * Fills a debug menu entry set with game cheats: time scale, showing the opponent's hand, and
 * animation and AI toggles. It then adds either the PvE cheats (super block rates, forcing the
 * next drawn card, emptying decks, instant win or loss) or a single PvP entry, depending on the
 * injected match type. Each entry pairs a menu path with an action or toggle callback, and the
 * callbacks read and change the injected game, entity and debug-config models when the entry is
 * used, not when it is built. AddEntries is the one entry point and must run after injection,
 * because every helper reads injected properties.
 */
using BravoNor.Cheats;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;
using BravoNor.Game;

using System.Collections.Generic;

using UnityEngine;

namespace BravoNor.Utilities
{
	public class GameDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		/// <summary>
		/// Kept so the toggle starts from the last chosen state if the menu is built again; only
		/// ShowOpponentHandListener writes it.
		/// </summary>
		private bool IsShowingOpponentCards;

		[Inject]
		public MatchType MatchType { private get; set; }

		[Inject]
		public LocalizationMapper LocMapper { private get; set; }

		[Inject]
		public CardEntityFactory CardEntityFactory { private get; set; }

		[Inject]
		public DeckModifier DeckModifier { private get; set; }

		[Inject]
		public GameModel GameModel { private get; set; }

		[Inject]
		public EntityModel EntityModel { private get; set; }

		[Inject]
		public CardDataProvider CardDataProvider { private get; set; }

		[Inject]
		public ScriptedPlayInitializer ScriptedPlayInitializer { private get; set; }

		[Inject]
		public TurnCountGetter TurnCountGetter { private get; set; }

		[Inject]
		public GameStateUtils GameStateUtils { private get; set; }

		[Inject]
		public ValidatorFactory ValidatorFactory { private get; set; }

		[Inject]
		public ShowCardsInOpponentHandSignal ShowCardsInOpponentHandSignal { private get; set; }

		[Inject]
		public strange.extensions.injector.api.IInjector Injector { private get; set; }

		[Inject]
		public RecordExecutor SignalRecordExecutor { private get; set; }

		[Inject]
		public History History { private get; set; }

		[Inject]
		public HorribleFailureService HorribleFailureService { private get; set; }

		[Inject]
		public DebugConfig DebugConfig { private get; set; }

		[Inject]
		public InstanceManager Instances { private get; set; }

		public void AddEntries(DebugMenuEntrySet entrySet)
		{
			AddTimeEntries(entrySet);
			AddShowOpponentCardsEntry(entrySet);
			AddAnimationTimingEntries(entrySet);
			AddAiCheats(entrySet);
			// PvE and PvP cheats never appear together; a PvP match gets only the failure entry.
			if (!MatchType.IsPvp())
			{
				AddPvECheats(entrySet);
			}
			else
			{
				AddPvPCheats(entrySet);
			}
		}

		private void AddTimeEntries(DebugMenuEntrySet entrySet)
		{
			entrySet.AddActionEntry(
				"Game/Time/0.5x",
				() => { UpdateTime(0.5f); }
			);
			entrySet.AddActionEntry(
				"Game/Time/1x",
				() => { UpdateTime(1.0f); }
			);
			entrySet.AddActionEntry(
				"Game/Time/2x",
				() => { UpdateTime(2.0f); }
			);
			entrySet.AddActionEntry(
				"Game/Time/3x",
				() => { UpdateTime(3.0f); }
			);
			// Reset and 1x both set the scale back to 1.
			entrySet.AddActionEntry(
				"Game/Time/Reset",
				() => { UpdateTime(1.0f); }
			);
		}

		private void UpdateTime(float time)
		{
			// Unity's global time scale affects every system that uses scaled time, not only this
			// match; 0.5 halves the speed and 2 doubles it.
			Time.timeScale = time;
		}

		private void AddShowOpponentCardsEntry(DebugMenuEntrySet entrySet)
		{
			entrySet.AddToggleEntry(
				"Game/Show Opponent Hand",
				IsShowingOpponentCards,
				ShowOpponentHandListener
			);
		}

		private void ShowOpponentHandListener(bool show)
		{
			IsShowingOpponentCards = show;
			ShowCardsInOpponentHandSignal.Dispatch(show);
		}

		private void AddAnimationTimingEntries(DebugMenuEntrySet entrySet)
		{
			// The toggle's starting value is read from DebugConfig when the menu is built, and the
			// lambda writes each new value back.
			entrySet.AddToggleEntry(
				"Game/Faster Ability Animations",
				DebugConfig.UseFasterAbilityAnimations,
				(bool value) => { DebugConfig.UseFasterAbilityAnimations = value; }
			);
		}

		private void AddAiCheats(DebugMenuEntrySet entrySet)
		{
			// The two AI toggles are independent; nothing here stops both from being on at once.
			entrySet.AddToggleEntry(
				"Game/Use Speedy Dumb AI",
				DebugConfig.UseSpeedyDumbAI,
				(bool arg) => { DebugConfig.UseSpeedyDumbAI = arg; }
			);
			entrySet.AddToggleEntry(
				"Game/Use Slow Brilliant AI",
				DebugConfig.UseSlowBrilliantAI,
				(bool arg) => { DebugConfig.UseSlowBrilliantAI = arg; }
			);
		}

		private void AddPvECheats(DebugMenuEntrySet entrySet)
		{
			AddSuperblockCheatEntry(entrySet);
			AddPickNextCardEntries(entrySet);
			AddDeckEntries(entrySet);
			AddWinLoseEntries(entrySet);
		}

		private void AddSuperblockCheatEntry(DebugMenuEntrySet entrySet)
		{
			// The creator is built by hand, so the injector must fill its GameModel, EntityModel
			// and NodeGrabber here, before any of its entries can be clicked.
			SuperBlockCheatNodeCreator creator = new SuperBlockCheatNodeCreator();
			Injector.Inject(creator);
			entrySet.AddEntry(
				"Game/SuperBlock/Always Block",
				creator.CreateAlwaysBlockCheatEntry()
			);
			entrySet.AddEntry(
				"Game/SuperBlock/Disabled",
				creator.CreateDisableBlockCheatEntry()
			);
			entrySet.AddEntry(
				"Game/SuperBlock/Reset To Normal",
				creator.CreateResetBlockCheatEntry()
			);
		}

		private void AddPickNextCardEntries(DebugMenuEntrySet entrySet)
		{
			AddPickNextCardEntry(
				entrySet,
				"Game/Pick Next Card",
				GameModel.LocalPlayerId,
				(int cardGuid) => { AddCardToDeckListener(cardGuid, GameModel.LocalPlayerId); }
			);

			AddPickNextCardEntry(
				entrySet,
				"Game/Pick Next Opponent Card",
				GameModel.OpponentPlayerId,
				(int cardGuid) => { AddCardToDeckListener(cardGuid, GameModel.OpponentPlayerId); }
			);
		}

		/// <summary>
		/// Puts a fresh entity for the picked card id on top of the player's deck. If the
		/// force-to-play validator finds any legal play for it, the first such play is scheduled as
		/// a scripted play for the current turn count. For example, picking card 42 for the
		/// opponent creates an entity for 42, ties it to the opponent, places it at TOP, and uses
		/// validPlays[0].OrderInTargetLocation as the slot.
		/// </summary>
		private void AddCardToDeckListener(int cardGuid, int playerId)
		{
			Entity player = EntityModel.GetEntityById(playerId);
			Entity deck = GetDeckForPlayer(player);
			OrderedCardPool orderedCardPool = deck.GetComponent<OrderedCardPool>();
			Entity cardEntity = CardEntityFactory.CreateCardEntity(cardGuid);
			// Ownership is set before the card goes into the deck and before validation, because
			// valid plays are worked out per player.
			PlayerUtils.AssociateCardsWithPlayer(
				player,
				new Entity[] {
					cardEntity
				}
			);
			DeckModifier.AddCardAt(cardEntity, orderedCardPool, DeckPosition.TOP);
			Validator validator = ValidatorFactory.CreateForceToPlayCardValidator();
			PoolableList<Play> validPlays = GameStateUtils.GetValidPlaysForCard(
				playerId,
				cardEntity.Id,
				validator
			);
			// With no valid play, the card still stays on top of the deck, just without a scripted
			// play.
			if (validPlays != null && validPlays.Count > 0)
			{
				ScriptedPlayInitializer.AddScriptedPlayCardForNextTurn(
					cardGuid,
					validPlays[0].OrderInTargetLocation,
					TurnCountGetter.GetTurnCount(),
					false
				);
			}
		}

		private void AddPickNextCardEntry(
			DebugMenuEntrySet entrySet,
			string path,
			int playerId,
			System.Action<int> callbackAction
		)
		{
			// -1 means there is no player for that slot, so no menu entry is added.
			if (playerId == -1)
			{
				return;
			}
			Entity player = EntityModel.GetEntityById(playerId);
			// The picker lists only cards of the player's faction, sorted by translated name.
			PickCardDebugEntryNode node = new PickCardDebugEntryNode(
				CollateNamesAndGuids(player.GetFaction())
			);
			node.PickedCardSignal.AddListener(callbackAction);
			entrySet.AddEntry(path, node);
		}

		private void AddDeckEntries(DebugMenuEntrySet entrySet)
		{
			entrySet.AddActionEntry(
				"Game/Zero My Deck",
				() => { RemoveCardsFromDeck(GameModel.LocalPlayerId); }
			);
			entrySet.AddActionEntry(
				"Game/Zero Their Deck",
				() => { RemoveCardsFromDeck(GameModel.OpponentPlayerId); }
			);
		}

		/// <summary>
		/// First removes every card with a real entity from the deck through DeckModifier, then
		/// clears whatever entries remain and returns them to the instance pool.
		/// </summary>
		private void RemoveCardsFromDeck(int playerId)
		{
			Entity player = EntityModel.GetEntityById(playerId);
			Entity deck = GetDeckForPlayer(player);
			OrderedCardPool orderedCardPool = deck.GetComponent<OrderedCardPool>();
			// Iterates over a copy because RemoveCard may change the live entry list.
			List<CardPoolEntry> cardsInDeckCopy = new List<CardPoolEntry>(orderedCardPool.Entries);
			foreach (CardPoolEntry cardEntry in cardsInDeckCopy)
			{
				// Entries with EntityId -1 are skipped here and cleared only by the loop below.
				if (cardEntry.EntityId != -1)
				{
					DeckModifier.RemoveCard(cardEntry.EntityId, deck.Id);
				}
			}
			// Pops from the front until the list is empty, handing each entry back to Instances.
			while (orderedCardPool.Entries.Count > 0)
			{
				CardPoolEntry entry = orderedCardPool.Entries[0];
				orderedCardPool.Entries.RemoveAt(0);
				Instances.Return(entry);
			}
		}

		private List<KeyValuePair<string, int>> CollateNamesAndGuids(FactionType faction)
		{
			List<CardData> cards = new List<CardData>();
			CardDataProvider.GetAllCards(cards);
			// The capacity is the total card count, an upper bound once other factions are
			// filtered out.
			List<KeyValuePair<string, int>> nameGuidPairs = new List<KeyValuePair<string, int>>(cards.Count);
			foreach (CardData card in cards)
			{
				if(card.Faction != faction) continue;

				string prefabName = card.PrefabName;
				// The shown name is the translated name key built from the prefab name, so two
				// cards with the same translation appear twice, each with its own id.
				string name = LocMapper.TranslateString(CardTextConstants.GetName(prefabName));
				nameGuidPairs.Add(new KeyValuePair<string, int>(name, card.Id));
			}
			nameGuidPairs.Sort(CompareNames);
			return nameGuidPairs;
		}

		private static int CompareNames(KeyValuePair<string, int> a, KeyValuePair<string, int> b)
		{
			// Ordinal comparison goes by character codes, so "Zed" sorts before "apple".
			return string.Compare(a.Key, b.Key, System.StringComparison.Ordinal);
		}

		private Entity GetDeckForPlayer(Entity player)
		{
			DeckAssociation deckAssoc = player.GetComponent<DeckAssociation>();
			// Returns null when the player has no DeckAssociation.
			return deckAssoc == null ? null : EntityModel.GetEntityById(deckAssoc.DeckEntityId);
		}

		private void AddWinLoseEntries(DebugMenuEntrySet entrySet)
		{
			entrySet.AddActionEntry("Game/  WinGame", WinGameListener);
			entrySet.AddActionEntry("Game/ LoseGame", LoseGameListener);
		}

		/// <summary>
		/// A win is made by recording a loss for the opponent. The record is added to History first
		/// and then executed, in the same order as LoseGameListener.
		/// </summary>
		private void WinGameListener()
		{
			LoseRecord record = new LoseRecord { TargetId = GameModel.OpponentPlayerId };
			History.AddRecord(record);
			SignalRecordExecutor.Execute(record);
		}

		private void LoseGameListener()
		{
			LoseRecord record = new LoseRecord { TargetId = GameModel.LocalPlayerId };
			History.AddRecord(record);
			SignalRecordExecutor.Execute(record);
		}

		private void AddPvPCheats(DebugMenuEntrySet entrySet)
		{
			entrySet.AddActionEntry(
				"PVP/Send Horrible Failure",
				SendHorribleFailure
			);
		}

		private void SendHorribleFailure()
		{
			// Builds a play of type SEND_HORRIBLE_FAILURE for the local player and hands it
			// straight to HorribleFailureService.
			Play play = new Play {
				PlayerId = GameModel.LocalPlayerId,
				Type = PlayType.SEND_HORRIBLE_FAILURE
			};
			HorribleFailureService.Process(play);
		}
	}
}
