/*
 * Dataless signal from MapProgressDriver's lose sequence; the poof controller and map buttons
 * listen for it.
 */
namespace SideContent
{
  public class MapProgressLostEvent : GameEvent {}
}
