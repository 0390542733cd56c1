using Util;
using Localization;
using UnityEngine;
using UnityEngine.UI;
using System;


/// <summary>
/// Unlimited lives store entry display.
/// </summary>
public class UnlimitedLivesStoreEntryDisplay : MonoBehaviour
{
    private const string LOCALIZATION_STRING = "event_coinstore_time";

    /// Number of hours
    /// <summary>
    /// The count text.
    /// </summary>
    [SerializeField]
    private Text countText;

    /// <summary>
    /// count is in seconds.
    /// </summary>
    public void Setup(int count)
    {
        var time = new TimeSpan(count * TimeSpan.TicksPerSecond);
        var unformatedText = GlobalState.TranslationService.GetTranslationForKey(LOCALIZATION_STRING);
        // Whole hours in all, so 90000 seconds (25 hours) shows "25".
        countText.text = String.Format(unformatedText, ((int)time.TotalHours).ToString());
    }
}
