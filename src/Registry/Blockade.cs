namespace Registry
{
	/// <summary>
	/// Something that, while held by the BlockadeService, blocks the kinds in its BlockadeType.
	/// </summary>
	public interface Blockade
	{
		BlockadeType BlockadeType { get; }
	}
}
