using UnityEngine;

namespace UI.Map
{
    /// <summary>
    /// Shows the map's world: the one chosen last, else the world of the player's max level.
    /// </summary>
    public class MapChunkLoader : MonoBehaviour
    {
        public int WorldID { get; private set; }

        private void Awake()
        {
            WorldID = GlobalState.SceneService.WorldID;
            if (WorldID == 0)
            {
                WorldID = MapUtil.WorldForLevel((int)GlobalState.User.maxLevel);
            }
        }
    }
}
