/*
 * Parameterless signal declared as its own class so it can be bound and injected by type.
 */
using strange.extensions.signal.impl;

namespace BravoNor.SettingsScreen
{
    public class CloseSettingsScreenSignal : Signal
    {
    }
}
