/*
 * Wraps a pop reaction in a new event and dispatches it.
 */
namespace Reaction
{
	public sealed class ReactionEvent : GameEvent
	{
		public PopReaction Reaction { get; private set; }

		public static void Dispatch(PopReaction reaction)
		{
			GlobalState.EventService.Dispatch(new ReactionEvent { Reaction = reaction });
		}
	}
}
