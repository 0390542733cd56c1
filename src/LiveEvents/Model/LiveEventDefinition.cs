/*
 * Per-event configuration read by LiveEvent and the tracker: quest type, goal restrictions, text,
 * popup headers and popup types, plus flags for progress on loss and for completion.
 */
using UI.Popup;
using Questing;
using System.Collections.Generic;

namespace LiveEvents.Model
{
	[System.Serializable]
	public sealed class LiveEventDefinition
	{
    public QuestType type;
    public bool global;
		public List<string> restrictions;
		public TranslationData translations;
		public HeaderData headers;
    public string badgePrefab;
		public string onContinueFunction;
    public string eventPrefab;
    public string progressPrefab;
		public string popupModifier;
    public bool progressOnLose;
    public PopupType eventPopupType = PopupType.LiveEvent;
    public bool showProgressBar = true;
    /// <summary>
    /// When true, a complete event is closed through ShowPopup's completion action.
    /// </summary>
    public bool endOnComplete = true;
    /// <summary>
    /// When false, Complete stays false whatever the progress.
    /// </summary>
    public bool canComplete = true;
    [UnityEngine.Header("First Time Popup")]
    public PopupType firstTimePopup = PopupType.None;
	}
}
