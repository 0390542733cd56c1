/*
 * Concrete ItemLoadEvent that adds nothing to the item and time.
 */
namespace Analytics.Events {

	public class ItemLoadStartEvent : ItemLoadEvent {

		public ItemLoadStartEvent( string item, float time ) : base( item, time ) {}

	}

}
