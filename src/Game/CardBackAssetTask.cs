/*
 * Loads the card back, choosing the Zombies back for Zombies-faction cards and the default back
 * otherwise, and attaches it to the shell.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Game
{
    public class CardBackAssetTask : InstantiateAndCacheAssetTask<CardBackViewComponent>, CardShellPieceProvider
    {
	    /// <summary>
	    /// The path is computed statically because the base constructor needs it. No backup path is
	    /// given.
	    /// </summary>
	    public CardBackAssetTask(CardData cardData) : base(GetCardbackPath(cardData), null) {}

	    private static string GetCardbackPath(CardData cardData)
	    {
		    var path = cardData.Faction == FactionType.Zombies ? "Prefabs/CardShell/CardBack_Zombies" : "Prefabs/CardShell/CardBack";
		    return path;
	    }

	    public void AddAssetToCardShell(CardView cardShell)
        {
            cardShell.SetCardBack(Asset);
        }
    }
}
