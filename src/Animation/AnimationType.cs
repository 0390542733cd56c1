/*
 * Three animation kinds, valued 0, 1 and 2 by declaration order.
 */
namespace Animation
{
	public enum AnimationType
	{
		Pop,
		Cull,
		RescueGoal
	}
}
