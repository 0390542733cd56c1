/*
 * Event carrying a level number that only its constructor can set.
 */
namespace Analytics.Events {

	public sealed class RoundStartEvent : GameEvent {
		public RoundStartEvent( int levelNumber ) {
			LevelNumber = levelNumber;
		}
		public int LevelNumber { get; private set; }
	}
}
