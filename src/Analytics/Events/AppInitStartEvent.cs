/*
 * A field-less event told apart from other events only by its type.
 */
namespace Analytics.Events
{
  public sealed class AppInitStartEvent : GameEvent
  {
    public AppInitStartEvent()
    { }
  }
}
