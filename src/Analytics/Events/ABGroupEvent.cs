/*
 * Carries a test ID and a group ID, both fixed at construction because their setters are private.
 */
namespace Analytics.Events
{
  public sealed class ABGroupEvent : GameEvent
  {
    public ABGroupEvent(string testID, string groupID)
    {
      TestID = testID;
      GroupID = groupID;
    }
    
    public string TestID { get; private set; }
    public string GroupID { get; private set; }
  }
}
