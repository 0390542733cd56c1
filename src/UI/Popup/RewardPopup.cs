/*
 * Fills a reward popup with one item per configured reward, then picks its localized text by
 * reward count. With exactly one reward, the reward text key is shown with the translated booster
 * name as its argument. Otherwise a key with the multiple suffix is used, built from
 * multipleTextReward when set and from the reward text key when not.
 */
using Util;

namespace UI.Popup
{
    public sealed class RewardPopup : Popup
    {
        const string BOOSTER_PREFIX = "booster_name_";
        const string MULTIPLE_REWARD_SUFFIX= "_multiple";
        const string DEFAULT_REWARD_KEY = "event_popcup_reward_claim";
        [UnityEngine.SerializeField] Localization.LocalizedText text;
        [UnityEngine.SerializeField]
        private UnityEngine.RectTransform rewardContainer;

        public override void Setup(PopupConfig genericConfig)
        {
            base.Setup(genericConfig);
            RewardPopupConfig config = (RewardPopupConfig)genericConfig;

            foreach (var item in config.rewards)
            {
                LiveEvents.UI.PopupReward.CreateItem(rewardContainer, item.reward, item.amount);
            }

            // if no rewardtextkey was provided
            if (string.IsNullOrEmpty(config.rewardTextKey))
            {
                // The default is written back into the config object itself, so it stays set for
                // any later reader of that config.
                config.rewardTextKey = DEFAULT_REWARD_KEY;
            }

            // shows normal text when 1 reward 
            if (config.rewards.Length == 1)
            {
                // The reward's string form is appended, so a reward x gives the key
                // booster_name_x.
                string boosterNameKey = BOOSTER_PREFIX + config.rewards[0].reward;
                string translatedBoosterName = GlobalState.TranslationService.GetTranslationForKey(boosterNameKey);
                text.SetLocalizedText(config.rewardTextKey, translatedBoosterName);
            }
            else
            {
                // if we dont have a special mention text for multiple session text 
                if (string.IsNullOrEmpty(config.multipleTextReward))
                {
                    // This branch is also taken when rewards is empty, because only a length of
                    // exactly one uses the single-reward text.
                    text.SetLocalizedText(config.rewardTextKey + MULTIPLE_REWARD_SUFFIX);
                }
                else
                {
                    // if there is a special mention for mulitple session 
                    text.SetLocalizedText(config.multipleTextReward + MULTIPLE_REWARD_SUFFIX);
                }
            }
        }
    }
}
