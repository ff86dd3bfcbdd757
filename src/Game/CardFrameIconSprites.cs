/*
 * Asset holding one sprite per card frame icon type, looked up by type. A field left unassigned in
 * the asset returns null.
 */
using System;
using UnityEngine;

namespace BravoNor.Game
{
	public class CardFrameIconSprites : ScriptableObject, IconSprites
	{
		public Sprite BasicAttackSprite;
		public Sprite BasicHealthSprite;
		public Sprite ArmorSprite;
		public Sprite DeadlySprite;
		public Sprite FrenzySprite;
		public Sprite MultiSprite;
		public Sprite StrikethroughSprite;
		public Sprite TruestrikeSprite;
		public Sprite UnhurtableSprite;
		public Sprite AmbushSprite;

		public Sprite GetSpriteByType(CardFrameIconType type)
		{
			switch (type)
			{
				case CardFrameIconType.BasicAttack:
					return BasicAttackSprite;
				case CardFrameIconType.BasicHealth:
					return BasicHealthSprite;
				case CardFrameIconType.Armor:
					return ArmorSprite;
				case CardFrameIconType.Deadly:
					return DeadlySprite;
				case CardFrameIconType.Frenzy:
					return FrenzySprite;
				case CardFrameIconType.Multi:
					return MultiSprite;
				case CardFrameIconType.Strikethrough:
					return StrikethroughSprite;
				case CardFrameIconType.Truestrike:
					return TruestrikeSprite;
				case CardFrameIconType.Unhurtable:
					return UnhurtableSprite;
				case CardFrameIconType.Ambush:
					return AmbushSprite;
				default:
					// Any icon type without a case throws here. Adding a CardFrameIconType member
					// needs a new case and a new sprite field.
					throw new Exception($"You forgot to map {type} to a Sprite");
			}
		}
	}
}
