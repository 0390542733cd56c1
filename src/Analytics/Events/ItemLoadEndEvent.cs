/*
 * Concrete ItemLoadEvent that adds nothing to the item and time.
 */
namespace Analytics.Events {

	public class ItemLoadEndEvent : ItemLoadEvent {

		public ItemLoadEndEvent( string item, float time ) : base( item, time ) {}

	}

}
