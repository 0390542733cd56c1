namespace UI.Map
{
    /// <summary>
    /// One world of the map.
    /// </summary>
    public class MapChunkDefinition
    {
        public const int LEVELS_PER_MAP = 10;
    }
}
