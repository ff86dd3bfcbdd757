/*
 * Asset that lists hero icon sprites by id plus a separate create-deck icon. The indexer builds an
 * id-to-sprite map on first use, so later edits to Icons are not picked up. A repeated id keeps
 * its first sprite, and an unknown id throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.HeroSelect
{
	public class HeroIconResourceConfig : ScriptableObject
	{
		[System.Serializable]
		public class IconPaths
		{
			public string Id;
			public Sprite HeroIcon;
		}

		public List<IconPaths> Icons;
		public Sprite CreateDeckIcon;

		private Dictionary<string, Sprite> SpriteMap = null;

		public Sprite this[string id]
		{
			get
			{
				if (SpriteMap == null)
				{
					SpriteMap = new Dictionary<string, Sprite>();

					for (int i = 0; i < Icons.Count; i++)
					{
						var icons = Icons[i];
						if (SpriteMap.ContainsKey(icons.Id))
						{
							continue;
						}

						SpriteMap.Add(icons.Id, icons.HeroIcon);
					}
				}

				return SpriteMap[id];
			}
		}

		public Sprite GetCreateDeckIcon()
		{
			return CreateDeckIcon;
		}
	}
}
