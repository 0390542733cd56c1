/*
 * Base for load events, holding an item key and a time as mutable fields.
 */
namespace Analytics.Events {

	public abstract class ItemLoadEvent : GameEvent {

		public string item;
		public float time;

		public ItemLoadEvent( string item, float time ) {
			this.item = item;
			this.time = time;
		}

	}

}
