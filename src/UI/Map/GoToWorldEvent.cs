/*
 * Map events: one carries a world ID and the other carries no data.
 */
namespace UI.Map
{
    public class GoToWorldEvent : GameEvent
    {
        public readonly int worldID;
        public GoToWorldEvent(int worldID)
        {
            this.worldID = worldID;
        }
    }

    public class VerticalMapEvent : GameEvent
    {

    }
}
