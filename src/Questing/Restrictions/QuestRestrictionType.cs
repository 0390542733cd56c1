/*
 * Restriction kinds a definition names to choose which restriction class is created.
 */
namespace Questing.Restrictions
{
    public enum QuestRestrictionType
    {
        Booster,
        BubbleType,
        FirstTry,
        Score,
        Objective,
        Level,
        New,
        SingleThrow,
        WallBounce
    }
}
