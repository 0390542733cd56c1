/*
 * Named booster purchase event whose construction itself dispatches DeactivateBoosterButtonsEvent,
 * before Name is assigned.
 */
using UI;

namespace UI
{
    public sealed class PurchaseBoosterEvent : GameEvent
    {
        public PurchaseBoosterEvent(string name) 
        {
            GlobalState.EventService.Dispatch<DeactivateBoosterButtonsEvent>(new DeactivateBoosterButtonsEvent());
            this.Name = name;
        }
        public string Name { get; private set; }
    }
}
