/*
 * Finds the world that holds a level number by dividing by LEVELS_PER_MAP and rounding up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace UI.Map
{
    public static class MapUtil
    {
        public static int WorldForLevel(int levelNumber)
        {
            int worldID = levelNumber / MapChunkDefinition.LEVELS_PER_MAP;
            // With 10 levels per map, level 10 gives world 1 and level 11 gives world 2.
            if (levelNumber % MapChunkDefinition.LEVELS_PER_MAP != 0)
            {
                worldID++;
            }
            // Level 0 would give world 0, so it is lifted to world 1.
            if (worldID == 0)
            {
                worldID = 1;
            }
            
            return worldID;
        }
    }
}
