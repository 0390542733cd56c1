namespace Analytics.Events {

	/// <summary>
	/// Records the end of a round with its result and score.
	/// </summary>
	public sealed class RoundEndEvent : GameEvent {
		public RoundEndEvent( LevelResult result, int score ) {
			Result = result;
			Score = score;
		}
		public LevelResult Result { get; private set; }
		public int Score { get; private set; }
	}
}
