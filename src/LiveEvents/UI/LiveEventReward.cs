/*
 * Shows one threshold's reward: an icon, an amount text and a collected look, which is a check
 * mark, hidden text and grayed images. Setup fills the text, loads the icon and applies the
 * collected look at once for thresholds already completed. Subclasses can replace the text, the
 * collected look and Reset.
 */
using System.Collections.Generic;
using LiveEvents.Model;
using Localization;
using UnityEngine;
using UnityEngine.UI;

namespace LiveEvents.UI
{
    public class LiveEventReward : MonoBehaviour, LiveEventThreshold
    {
        [SerializeField] private Image icon;
        [SerializeField] protected LocalizedText rewardText;
        [SerializeField] private GameObject checkMark;
        [SerializeField] private List<Image> darkenWhenCollected;

        private string multipleRewardIcon = "trophy";

        /// <summary>
        /// Must be called before Setup to have an effect, since Setup reads the icon name.
        /// </summary>
        public void SetMultipleRewardIcon(string icon)
        {
            multipleRewardIcon = icon;
        }

        public virtual void Setup(ThresholdData threshold, bool complete)
        {
            SetupText(threshold);
            // One reward uses its own icon asset named with an "_icon" suffix; more, or missing
            // data (reported by SetupText), uses the multiple reward icon.
            SetupSprite(threshold?.rewards?.Length == 1 ? (threshold.rewards[0].reward + "_icon") : multipleRewardIcon);
            if (complete)
            {
                Collect();
            }
        }

        public virtual void Collect()
        {
            checkMark.SetActive(true);
            rewardText.gameObject.SetActive(false);
            foreach (Image image in darkenWhenCollected)
            {
                image.color = Color.gray;
            }
        }

        public virtual void Reset() { }

        protected virtual void SetupText(ThresholdData threshold)
        {
            try
            {
                if (threshold.rewards.Length == 1)
                {
                    var reward = threshold.rewards[0];
                    // A single reward shows its amount after an "x", for example x5.
                    rewardText.text = "x" + reward.amount;
                }
                else
                {
                    icon.sprite = GlobalState.AssetService.LoadAsset<Sprite>(multipleRewardIcon);
                    rewardText.text = string.Empty;
                }
            }
            catch (System.NullReferenceException exception)
            {
                // A missing threshold or reward list is caught and reported with the threshold
                // amount, or "null" when the threshold itself is absent, and the text keeps its
                // previous value.
                string amount = threshold != null ? threshold.amount.ToString() : "null";
                LogHelper.LogKeyValue("Threshold", amount);
                LogHelper.SendReport("LevelEventReward - SetupText", exception.Message);
            }
        }

        protected void SetupSprite(string iconName)
        {
            icon.sprite = GlobalState.AssetService.LoadAsset<Sprite>(iconName);
        }

    }
}
