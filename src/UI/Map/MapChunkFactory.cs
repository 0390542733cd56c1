using UnityEngine;

namespace UI.Map
{
    /// <summary>
    /// Asset the map scene's chunks come from.
    /// </summary>
    public class MapChunkFactory : ScriptableObject
    {
    }
}
