namespace BravoNor.Game
{
    /// <summary>
    /// Names of the two PlayerBehavior bindings, one a side.
    /// </summary>
    public static class PlayerBehaviorKeys
    {
        public const string Plants = "PlantsPlayerBehavior";
        public const string Zombies = "ZombiesPlayerBehavior";
    }
}
