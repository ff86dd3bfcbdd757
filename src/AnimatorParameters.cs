/*
 * Sixteen shared AnimationParameter values, each assigned from a string equal to its own field
 * name, so code that drives the game's animators refers to a parameter through one field instead
 * of repeating its text. The conversion from string to AnimationParameter lets each field be
 * written as a literal; renaming a parameter in a controller means changing the string here, while
 * the field name may stay as it is.
 */
using BravoNor.Common;

/// <summary>
/// Animator parameter names shared by the game's animator controllers.
/// </summary>
public static class AnimatorParameters
{
    public static readonly AnimationParameter EnterTrigger = "EnterTrigger";
    public static readonly AnimationParameter ExitTrigger = "ExitTrigger";
    public static readonly AnimationParameter IdleTrigger = "IdleTrigger";
    public static readonly AnimationParameter TurnIntoLaneTrigger = "TurnIntoLaneTrigger";
    public static readonly AnimationParameter DamagedTrigger = "DamagedTrigger";
    public static readonly AnimationParameter HealedTrigger = "HealedTrigger";
    public static readonly AnimationParameter DieTrigger = "DieTrigger";
    public static readonly AnimationParameter HiddenTrigger = "HiddenTrigger";
    public static readonly AnimationParameter InspectTrigger = "InspectTrigger";
    public static readonly AnimationParameter InHandTrigger = "InHandTrigger";
    public static readonly AnimationParameter FacedownTrigger = "FacedownTrigger";
    public static readonly AnimationParameter RevealTrigger = "RevealTrigger";
    public static readonly AnimationParameter CardRevealTrigger = "CardRevealTrigger";
    public static readonly AnimationParameter IdleSpeed = "IdleSpeed";
    public static readonly AnimationParameter IsLocal = "IsLocal";
    public static readonly AnimationParameter IsActiveBool = "IsActiveBool";
}
