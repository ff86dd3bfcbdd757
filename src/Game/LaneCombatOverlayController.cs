namespace BravoNor.Game
{
    /// <summary>
    /// Previews the fight a card would get into if played at a spot of the lane.
    /// </summary>
    public class LaneCombatOverlayController
    {
        public LaneUIPosition ShownPosition { get; private set; } = LaneUIPosition.None;

        public void ShowCombatForPlayingCardAt(LaneUIPosition position)
        {
            ShownPosition = position;
        }

        public void Hide()
        {
            ShownPosition = LaneUIPosition.None;
        }
    }
}
