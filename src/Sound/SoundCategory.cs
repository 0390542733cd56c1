namespace Sound
{
	/// <summary>
	/// Sounds of one category share their repeat delay and simultaneous cap; None counts each clip
	/// on its own.
	/// </summary>
	public enum SoundCategory
	{
		None,
		UI,
		Game
	}
}
