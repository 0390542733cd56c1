using System;

namespace Snoopy.Model
{
	/// <summary>
	/// The queue of bubbles the shooter is given in a puzzle.
	/// </summary>
	[Serializable]
	public class BubbleQueueDefinition
	{
	}
}
