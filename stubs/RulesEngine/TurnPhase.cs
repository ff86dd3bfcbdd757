// Stand-in for the rules engine's turn phases: zombies play, plants play, then the lanes fight.
namespace BravoNor.Engine
{
    public enum TurnPhase
    {
        NotStarted,
        ZombieMain,
        PlantMain,
        Combat,
        GameOver
    }
}
