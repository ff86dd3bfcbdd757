/*
 * Holds the animator parameter names shared by the PvP mode and faction select buttons as static
 * AnimationParameter values. Each value is built from its string by assignment, so the strings
 * must match the animator's parameter names exactly.
 */
using BravoNor.Common;

namespace BravoNor.PVP
{
    /// <summary>
    /// Animator parameters of the PvP mode and faction select buttons.
    /// </summary>
    public static class PvpModeSelectAnimatorProperty
    {
        public static readonly AnimationParameter IsDisabled = "IsDisabled";
        public static readonly AnimationParameter IsModeChosen = "IsModeChosen";
        public static readonly AnimationParameter IsFactionChosen = "IsFactionChosen";
        public static readonly AnimationParameter IsSelected = "IsSelected";
        public static readonly AnimationParameter Plants = "Plants";
        public static readonly AnimationParameter Zombies = "Zombies";
        public static readonly AnimationParameter PlayTrigger = "PlayTrigger";
    }
}
