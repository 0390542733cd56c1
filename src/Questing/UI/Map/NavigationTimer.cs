/*
 * Adds a fill bar to the quest timer text that shows only when time runs low and drains with the
 * remaining time.
 */
namespace Questing.UI.Map
{
    using Util;

    using UnityEngine;
    using UnityEngine.UI;

    public class NavigationTimer : QuestsTimerTextUpdater
    {
        [SerializeField]
        private Image fillBar;

        public NavigationTimer()
        {
        }

        protected override void UpdateLowOnTimeEffects(bool lowOnTime, bool wasLowOnTime)
        {
            base.UpdateLowOnTimeEffects(lowOnTime, wasLowOnTime);

            if (lowOnTime)
            {
                // Fraction of the low-time window left; for example, 3 hours remaining with a
                // 12-hour threshold gives 0.25.
                var fillAmount = remaining.TotalHours / SingletonBehaviour<GlobalState>.Instance.Config.quests.lowHoursThreshold;
                fillBar.fillAmount = (float)fillAmount;
            }
        }

        protected override void ToggleLowOnTimeEffect(bool lowOnTime)
        {
            fillBar.gameObject.SetActive(lowOnTime);
        }
    }
}
