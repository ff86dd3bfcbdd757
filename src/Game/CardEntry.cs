/*
 * Serializable deck entries. A group can stamp one faction onto every entry and total the copies
 * across them.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using fsIgnoreAttribute = FullSerializer.fsIgnoreAttribute;

namespace BravoNor.Game
{
	[System.Serializable]
	public class CardEntry
	{
		public string Guid;
		/// <summary>
		/// Excluded from FullSerializer output.
		/// </summary>
		[fsIgnore]
		public string Filter;
		public FactionType Faction = FactionType.Unknown;
		public int CardGuid = -1;
		public int NumCopies = 1;
	}

	[System.Serializable]
	public class CardEntryGroup
	{
		public List<CardEntry> CardEntries = new List<CardEntry>();

		public void SetFaction(FactionType faction)
		{
			foreach (CardEntry entry in CardEntries)
			{
				entry.Faction = faction;
			}
		}

		public int GetNumCards()
		{
			int total = 0;
			foreach (CardEntry entry in CardEntries)
			{
				// For example, entries with 2 and 3 copies give a total of 5.
				total += entry.NumCopies;
			}
			return total;
		}
	}
}
