namespace UnityCore.Math.Randomization
{
	/// <summary>
	/// An item picked at random in proportion to its weight; weight 0 is never picked.
	/// </summary>
	public interface IWeighted
	{
		int Weight { get; }
	}
}
