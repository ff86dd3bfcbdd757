/*
 * Progresses navigate-to-screen quest events only when the injected screen request's name equals
 * the event's screen name, adding the default increment of one.
 */
using BravoNor.Core.Data;
namespace BravoNor.Inventory {
  public class CheckQuestNavigationCommand : CheckOutOfGameQuestCommand<NavigateToScreenQuestEventConfig> {
    [Inject]
    public ScreenRequest ScreenRequest { private get; set; }

    protected override bool AdditionalClauses(QuestEventConfig questEvent) {
      NavigateToScreenQuestEventConfig castedEvent = (NavigateToScreenQuestEventConfig)questEvent;
      return ScreenRequest.Name == castedEvent.ScreenName;
    }
  }
}
