using BravoNor.Common;

/// <summary>
/// Animator state names that views wait for.
/// </summary>
public static class AnimatorTags
{
    public static readonly AnimationParameter WaitForInput = "WaitForInput";
    public static readonly AnimationParameter Complete = "Complete";
}
