/*
 * Immutable item label and span; TimeSpanTracker fills the span with stopwatch milliseconds.
 */
namespace Analytics.Events {

	public sealed class LoadingTimesTrackingEvent : GameEvent {

		public readonly string item;
		public readonly long timeSpan;

		public LoadingTimesTrackingEvent ( string item, long timeSpan ) {
			this.item = item;
			this.timeSpan = timeSpan;
		}

	}

}
