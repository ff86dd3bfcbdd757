/*
 * Read-only hover event data: whether the card overlaps, and its distance to the collider center.
 * Both values are set only by the constructor, with distance passed first.
 */
using System;

namespace BravoNor.Game
{
	public class CardHoverStateChangedEventArgs : EventArgs
	{
		public bool IsCardOverlapping { get; private set; }
		public float DistanceToColliderCenter { get; private set; }

		public CardHoverStateChangedEventArgs(float distanceToColliderCenter, bool isCardOverlapping)
		{
			DistanceToColliderCenter = distanceToColliderCenter;
			IsCardOverlapping = isCardOverlapping;
		}
	}
}
