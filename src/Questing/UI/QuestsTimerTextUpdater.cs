namespace Questing.UI
{
    using System;

    using Util;

    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Shows the time left on the running quests every frame; under the config's
    /// lowHoursThreshold hours the time is low, and the low-time effect switches when that
    /// changes.
    /// </summary>
    public abstract class QuestsTimerTextUpdater : MonoBehaviour
    {
        [SerializeField]
        private Text text;

        protected TimeSpan remaining;

        private bool lowOnTime;

        protected virtual void Start()
        {
            ToggleLowOnTimeEffect(lowOnTime);
        }

        protected virtual void Update()
        {
            remaining = TimeSpan.FromSeconds(Math.Max(0, GlobalState.QuestService.EndDate - DateTimeUtil.GetUnixTime()));
            text.text = DateTimeUtil.ReadableStringForUnixTimestamp((long)remaining.TotalSeconds);

            var wasLowOnTime = lowOnTime;
            lowOnTime = remaining.TotalHours < SingletonBehaviour<GlobalState>.Instance.Config.quests.lowHoursThreshold;
            UpdateLowOnTimeEffects(lowOnTime, wasLowOnTime);
        }

        protected virtual void UpdateLowOnTimeEffects(bool lowOnTime, bool wasLowOnTime)
        {
            if (lowOnTime != wasLowOnTime)
            {
                ToggleLowOnTimeEffect(lowOnTime);
            }
        }

        protected abstract void ToggleLowOnTimeEffect(bool lowOnTime);
    }
}
