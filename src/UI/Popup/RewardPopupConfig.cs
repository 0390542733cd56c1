using LiveEvents.Model;

namespace UI.Popup
{
    public sealed class RewardPopupConfig : PopupConfig
    {
        // text specific to campaign/reward type.
        // will fallback to a default key if not provided
        public string rewardTextKey;

        /// <summary>
        /// When set, this replaces rewardTextKey for multiple rewards; the "_multiple" suffix is
        /// still appended.
        /// </summary>
        public string multipleTextReward;

        // contains a list of rewards and its quantity.
        // this will get used to populate the reward item on the popup.
        public LiveEvents.Model.ThresholdData.RewardInfo[] rewards;

        // this is the threshold/session number of the reward / multiple rewards.
        public int threshold;
    }
}
