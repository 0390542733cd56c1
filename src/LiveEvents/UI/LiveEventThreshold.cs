using LiveEvents.Model;

namespace LiveEvents.UI
{
    /// <summary>
    /// A threshold marker on an event's progress display: set up from its threshold, marked when
    /// collected.
    /// </summary>
    public interface LiveEventThreshold
    {
        void SetMultipleRewardIcon(string icon);

        void Setup(ThresholdData threshold, bool complete);

        void Collect();
    }
}
