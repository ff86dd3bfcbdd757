/*
 * Adds nothing to NarrativeScreenView; it only gives the prologue narrative its own view type.
 */
using BravoNor.Common;

namespace BravoNor.SplashScreen
{
    public class PrologueNarrativeView : NarrativeScreenView {}
}
