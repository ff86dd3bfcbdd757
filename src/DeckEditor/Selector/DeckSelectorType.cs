/*
 * Defines bit flags for the states of a deck slot, plus masks that combine them.
 */
using System;

namespace BravoNor.DeckEditor.Selector
{
	[Flags]
	public enum DeckSelectorType
	{
		None = 0,
		Create = 1,
		New = 2,
		Normal = 4,
		Invalid = 8,
		Locked = 16,
		Selected = 32,
		NewMask = New,
		/// <summary>
		/// EditMask and DeleteMask are both Normal | Invalid, which is 12, so they are equal
		/// values. For example, (Normal | Locked) &amp; EditMask gives 4, which is nonzero.
		/// </summary>
		EditMask = Normal | Invalid,
		SelectMask = Normal | Selected,
		DeleteMask = Normal | Invalid
	}
}
