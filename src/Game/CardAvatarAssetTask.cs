/*
 * Loads a card avatar prefab, with a backup path, and attaches it to the shell, tagged with
 * whichever prefab path actually loaded.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public class CardAvatarAssetTask : LoadAndInstantiateAssetTask<CardAvatarViewComponent>, CardShellPieceProvider
	{
		public CardAvatarAssetTask(string path, string backupPath) : base(path, backupPath) {}

		public void AddAssetToCardShell(CardView cardShell)
		{
			Asset.PrefabPath = GetLoadedPrefabPath();
			cardShell.SetAvatar(Asset);
		}
	}
}
