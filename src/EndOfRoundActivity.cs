/// <summary>
/// The steps of a round's end, each announced in turn by EndOfRoundTrigger.
/// </summary>
public enum EndOfRoundActivity
{
	ClearBoard,
	RemainingMoves,
	Celebration
}
