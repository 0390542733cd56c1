// Stand-in for the Unity engine (UnityEngine.EventSystems): plain .NET replacement so the game's scripts run; not the engine.
namespace UnityEngine.EventSystems
{
    public partial class PointerEventData
    {
        // Screen position of the pointer; set by whoever sends the event (a host or a test).
        public Vector2 position { get; set; }
    }
}
