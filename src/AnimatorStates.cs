using BravoNor.Common;

/// <summary>
/// Animator state names shared by the game's animator controllers.
/// </summary>
public static class AnimatorStates
{
    public static readonly AnimationParameter EnterState = "Enter";
    public static readonly AnimationParameter EnterLocalState = "EnterLocal";
    public static readonly AnimationParameter EnterOpponentState = "EnterOpponent";
    public static readonly AnimationParameter IdleState = "Idle";
    public static readonly AnimationParameter ExitState = "Exit";
    public static readonly AnimationParameter DoneState = "Done";
}
