/*
 * Binds one method to the keys team_id, task_assig_qty and help_ind through three stacked
 * DataProvider attributes, and that method returns null whatever event it receives.
 */
namespace Analytics.Data
{
  using Analytics.Events;

  public class TaskDataSource : BaseAnalyticsDataSource
  {
    const string TEAM_ID = "team_id";
    const string TASK_ASSIG_QUANTITY = "task_assig_qty";
    const string HELP_IND = "help_ind";

    public TaskDataSource()
    {
    }

    [DataProvider(TEAM_ID)]
    [DataProvider(TASK_ASSIG_QUANTITY)]
    [DataProvider(HELP_IND)]
    private object TeamID(GameEvent gameEvent)
    {
      return null;
    }
  }
}
