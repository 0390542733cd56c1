/*
 * A field-less event; its type is the only information it carries.
 */
namespace Analytics.Events
{
  public sealed class AppInitEndEvent : GameEvent
  {
    public AppInitEndEvent()
    {}
  }
}
