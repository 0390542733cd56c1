using UnityEngine;

namespace UI.Map
{
    /// <summary>
    /// Puts the player's avatar on a map button: moved from previousButton, or placed at once
    /// when previousButton is null.
    /// </summary>
    public class SetPlayerAvatarPositionEvent : GameEvent
    {
        public readonly RectTransform previousButton;
        public readonly RectTransform target;

        public SetPlayerAvatarPositionEvent(RectTransform previousButton, RectTransform target)
        {
            this.previousButton = previousButton;
            this.target = target;
        }
    }
}
