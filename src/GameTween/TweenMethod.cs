/*
 * Names two tween methods: PositionFrom and PositionTo.
 */
namespace GameTween
{
	public enum TweenMethod
	{
		PositionFrom,
		PositionTo
	}
}
