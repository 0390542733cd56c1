namespace Modifiers
{
	/// <summary>
	/// A part of a bubble that counts down turns.
	/// </summary>
	public interface ITurnCounter
	{
		void SetTurnCount(int turns);
	}
}
