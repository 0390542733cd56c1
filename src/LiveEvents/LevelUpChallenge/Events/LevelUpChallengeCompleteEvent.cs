/*
 * Game event type with no fields, raised without constructor arguments.
 */
namespace LiveEvents.LevelUpChallenge.Events
{
	public sealed class LevelUpChallengeCompleteEvent : GameEvent 
	{
		public LevelUpChallengeCompleteEvent ()
		{
		}
	}
}
