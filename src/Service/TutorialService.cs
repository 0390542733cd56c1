namespace Service
{
	/// <summary>
	/// The game's tutorials.
	/// </summary>
	public class TutorialService
	{
		/// <summary>
		/// Whether a tutorial is running now.
		/// </summary>
		public bool TutorialActive { get; set; }
	}
}
