/*
 * An event class that adds no fields to GameEvent and is identified only by its type.
 */
namespace Questing {
  public class QuestResetEvent : GameEvent {}
}
