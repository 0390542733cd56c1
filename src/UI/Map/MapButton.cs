using UnityEngine;
using UnityEngine.UI;

namespace UI.Map
{
    /// <summary>
    /// A level button on the map. Its level comes from its parent; clicking it enters the level.
    /// </summary>
    public class MapButton : MonoBehaviour
    {
        protected const string FULL_STARS = "FullStars";

        /// <summary>
        /// The button the avatar stood on last, where its next move starts.
        /// </summary>
        private static Transform previousMax;

        [SerializeField]
        protected Text buttonText;
        [SerializeField]
        protected Image buttonIcon;
        [SerializeField]
        protected Button button;
        [SerializeField]
        protected GameObject[] stars;

        protected int levelNumber;
        protected LevelType levelType;
        protected string levelAssetName;
        protected long filledStars;

        public virtual void Click(string nextScene)
        {
            EnterLevelHelper.GoToLevel(levelNumber, levelType, levelAssetName);
        }

        /// <summary>
        /// The parent's name is the level number.
        /// </summary>
        protected virtual void SetLevelNumberFromParent()
        {
            levelNumber = System.Convert.ToInt32(transform.parent.name);
            levelAssetName = "Level_" + levelNumber;
            buttonText.text = transform.parent.name;
        }

        /// <summary>
        /// Shows the button locked: no icon, no stars, not clickable.
        /// </summary>
        protected void DeactivateButton()
        {
            buttonIcon.enabled = false;
            button.interactable = false;
            foreach (var star in stars)
            {
                star.SetActive(false);
            }
        }

        protected void RegisterPreviousMax()
        {
            previousMax = transform;
        }

        protected Transform GetPreviousButton()
        {
            return previousMax;
        }

        protected virtual void OnDestroy()
        {
            if (previousMax == transform)
            {
                previousMax = null;
            }
        }
    }
}
