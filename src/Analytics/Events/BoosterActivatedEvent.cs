using Model.Boosters;

namespace Analytics.Events {

	/// <summary>
	/// Records the use of a booster of the given type.
	/// </summary>
	public sealed class BoosterActivatedEvent : GameEvent {
		public BoosterType type;

		public BoosterActivatedEvent( BoosterType type ) {
			this.type = type;
		}
	}
}
