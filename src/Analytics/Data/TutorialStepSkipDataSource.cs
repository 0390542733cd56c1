/*
 * Reports step_num from the global tutorial service's current step, read when the provider runs;
 * the event argument is ignored.
 */
namespace Analytics.Data
{
  using Analytics.Events;

  public sealed class TutorialStepSkipDataSource : BaseAnalyticsDataSource
  {
    const string KEY = "step_num";

    public TutorialStepSkipDataSource()
    {}

    [DataProvider(KEY)]
    private object GetData(GameEvent gameEvent)
    {
      return GlobalState.TutorialService.TutorialStep;
    }
  }
}
