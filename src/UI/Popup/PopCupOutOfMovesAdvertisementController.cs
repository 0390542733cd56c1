using UnityCore.Math.Randomization;
using Service;

namespace UI.Popup
{
    /// <summary>
    /// Exists to split the OutOfMoves ad into two; one for regular levels, one for metalevels.
    /// </summary>
    public class PopCupOutOfMovesAdvertisementController : OutOfMovesAdvertisementController
    {
        protected override bool PlayerIsEligible()
        {
            // Adds an upper bound: the offset level number must be below maxLevelUnlocked.
            return base.PlayerIsEligible() && GetLevelNumber() < config.maxLevelUnlocked;
        }

        protected override int GetLevelNumber()
        {
            int levelOffset = 10;
            // The base side-content check adds its own 10 on top of this, so level 5 is compared
            // there as 25.
            return Level.levelState.levelNumber + levelOffset;
        }
    }
}
