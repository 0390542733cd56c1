/*
 * Event with no payload; handlers pick it out by type alone.
 */
namespace Analytics.Events {

	public sealed class LevelUpEvent : GameEvent {}

}
