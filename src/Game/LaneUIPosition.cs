namespace BravoNor.Game
{
    /// <summary>
    /// The spots of a lane on one side: the front spot holds the fighter, the back spot a second
    /// one behind it; None is off the lane.
    /// </summary>
    public enum LaneUIPosition
    {
        None,
        FrontSpot,
        BackSpot
    }
}
