/*
 * Parameterless signal that ShowQuestScreenCommand dispatches when its screen becomes visible.
 */
namespace BravoNor.Quests
{
    public class QuestScreenIsVisibleSignal : strange.extensions.signal.impl.Signal { }
}
