/*
 * Binds the in-match quest types. ActiveInGameQuests is a singleton, so the activation command and
 * its other consumers share one processor list. The entity getter factory is also shared, while
 * the notifier and the constraint, processor and incrementer factories get a new instance per
 * injection.
 */
using BravoNor.Application;
using BravoNor.Quests;
using BravoNor.Quests.QuestConstraints;
using strange.extensions.injector.api;

namespace BravoNor.Game {
    public class InGameQuestBinder : MvcsContextBinder {

        public override void BindInjections(IInjectionBinder injectionBinder) {
            injectionBinder.Bind<ActiveInGameQuests>().ToSingleton();

            injectionBinder.Bind<EntityGetterFactory>().ToSingleton();
            injectionBinder.Bind<QuestTriggerNotifier>().To<QuestTriggerNotifier>();
            injectionBinder.Bind<QuestConstraintFactory>().To<QuestConstraintFactory>();
            injectionBinder.Bind<QuestProcessorFactory>().To<QuestProcessorFactory>();
            injectionBinder.Bind<QuestIncrementerFactory>().To<QuestIncrementerFactory>();
        }
    }
}
