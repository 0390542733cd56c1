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

		/// <summary>
		/// The step the running tutorial is at.
		/// </summary>
		public int TutorialStep { get; set; }
	}
}
