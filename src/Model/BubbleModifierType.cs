/*
 * The kinds of bubble modifier; BubbleModifier.Create finds its subclass by this type.
 */
namespace Model
{
	public enum BubbleModifierType
	{
		Bees,
		BossStartPosition,
		Ladybug,
		RandomColorCycle,
		Random,
		RopeStopper,
		Shell,
		TurnCounter
	}
}
