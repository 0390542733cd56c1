// Stand-in for the Unity engine (UnityEngine): plain .NET replacement so the game's scripts run; not the engine.
namespace UnityEngine
{
    public partial class AudioClip
    {
        // Seconds. A blank placeholder clip lasts 0; the setter is stand-in only (Unity's is read-only).
        public float length { get; set; }
    }
}
