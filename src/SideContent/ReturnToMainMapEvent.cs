/*
 * Dataless request, handled by OpenSideContentMap, to leave the side map.
 */
namespace SideContent
{
  public class ReturnToMainMapEvent : GameEvent {}
}
