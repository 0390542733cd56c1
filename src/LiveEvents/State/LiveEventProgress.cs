/*
 * A per-event progress record kept in StateHandler values: id, key, timing, progress and popup
 * flags. Completion is an in-memory flag that dispatches LiveEventCompleteEvent on its first true.
 * For global events, each progress change is forwarded to UniversalCounterOp as a delta.
 * Unconfirmed deltas build up in offlineProgress and in-flight ones in sending, and the server's
 * total replaces local progress when an answer arrives. Initialize resends any unconfirmed delta
 * stored from an earlier run.
 */
using LiveEvents.Events;
using Model.AsyncOp;
using Questing;
using State;
using System;
using System.Collections.Generic;

namespace LiveEvents.State
{
	public sealed class LiveEventProgress : StateHandler
	{
		public const string COMPLETE_KEY_FORMAT = "{0}_{1}";

		private const string EVENT_ID = "eventID";
    private const string EVENT_KEY = "eventKey";
		
		private const string PROGRESS = "progress";
    private const string FIRST_RUN = "firstRun";
    private const string OFFLINE_PROGRESS = "offlineProgress";
    private const string NEXT_TO_COLLECT = "nextToCollect";
    
		private const string STARTED_AT = "startedAt";
		private const string END_DATE = "endDate";
    private const string REMAINING_TIME = "remainingTime";
    private const string GLOBAL = "global";
    private const string COMPLETE_POPUP_SHOWN = "completePopupShown";

    private const string STARTED_AT_LEVEL = "startedAtLevel";

    /// <summary>
    /// This is a plain field, not a stored value, so it starts false on every new instance.
    /// </summary>
    private bool completed;
    // Deltas sent to the global counter whose answer has not come back yet.
    private long sending;

		public bool Completed
		{
			get { return completed; }
      set
      {
        // Only the false-to-true transition acts and assigning false is ignored, so the completion
        // event goes out at most once per instance.
        if (!completed && value)
        {
          completed = true;
          GlobalState.EventService.Dispatch(new LiveEventCompleteEvent(eventKey));
        }
      }
		}

		public string eventID
		{
			get { return GetValue(EVENT_ID, string.Empty); }
			set { SetValue(EVENT_ID, value, true); }
		}

    public string eventKey
    {
      get { return GetValue(EVENT_KEY, string.Empty); }
      set { SetValue(EVENT_KEY, value, true); }
    }

		public long startedAt
		{
			get { return GetValue(STARTED_AT, 0L); }
			set { SetValue(STARTED_AT, value, true); }
		}

		public long endDate
		{
			get { return GetValue(END_DATE, 0L); }
			set { SetValue(END_DATE, value, true); }
		}

		public long progress
		{
			get { return GetValue(PROGRESS, 0L); }
      set 
      { 
        // The old value is read before the write so the delta below can be taken from it.
        var previous = progress;
        
        // The stored value is clamped to zero or more, but the delta below uses the unclamped
        // value.
        SetValue(PROGRESS, Math.Max(0, value), true);

        if (global)
        {
          // Global events accumulate unsent deltas until the server confirms them; deltas still
          // awaiting an answer are not sent again.
          offlineProgress += (value - previous);
          // Example: progress goes from 10 to 15, so offlineProgress becomes 5 and 5 − 0 = 5 is
          // sent, making sending 5. It is then set to 18 before the reply, so offlineProgress
          // becomes 8 and only 8 − 5 = 3 is sent. Once both replies arrive, sending is 0 and
          // offlineProgress is 8 − 5 − 3 = 0.
          UpdateGlobalCounter(offlineProgress - sending, GlobalCounterResponseCallback);
        }
      }
		}

    public bool firstRun
    {
      get { return GetValue(FIRST_RUN, true); }
      set { SetValue(FIRST_RUN, value, true); }
    }

    public long offlineProgress
    {
      get { return GetValue(OFFLINE_PROGRESS, 0L); }
      set { SetValue(OFFLINE_PROGRESS, value, true); }
    }

    public long nextToCollect
    {
      get { return GetValue(NEXT_TO_COLLECT, 0L); }
      set { SetValue(NEXT_TO_COLLECT, value, true); }
    }

    public long remainingTime
    {
      // The long.MaxValue default makes the first timer tick in LiveEventState replace it with the
      // real seconds left.
      get { return GetValue(REMAINING_TIME, long.MaxValue); }
      set { SetValue(REMAINING_TIME, value, false); }
    }

    public bool global
    {
      get { return GetValue(GLOBAL, false); }
      set { SetValue(GLOBAL, value, true); }
    }

    public bool completePopupShown
    {
      get { return GetValue(COMPLETE_POPUP_SHOWN, false); }
      set { SetValue(COMPLETE_POPUP_SHOWN, value, true); }
    }

    public long startedAtLevel
    {
      get { return GetValue(STARTED_AT_LEVEL, 0L); }
      set { SetValue(STARTED_AT_LEVEL, value, true); }
    }

    public string CompleteKey
    {
      // Same "{0}_{1}" format as ScheduleData.EventKey, so an equal id and end date give equal
      // keys.
      get { return GetCompleteKey(eventID, endDate); }
    }

		public static string GetCompleteKey(string id, long timestamp)
		{
			return string.Format(COMPLETE_KEY_FORMAT, id, timestamp);
		}

    public override void Initialize(IDictionary<string, object> topLevelState)
    {
      base.Initialize(topLevelState);
      if (global)
      {
        // sending is not stored and starts at 0 here, so the whole saved offlineProgress is resent
        // on load.
        UpdateGlobalCounter(offlineProgress, GlobalCounterResponseCallback);
      }
    }

    /// <summary>
    /// Receives the exact score that the finished call sent.
    /// </summary>
    private void GlobalCounterResponseCallback(long confirmed)
    {
      // A confirmed send clears its own delta so it is not counted twice.
      offlineProgress -= confirmed;
    }

    private void UpdateGlobalCounter(long score, Action<long> callback = null)
    {
      sending += score;
      UniversalCounterOp.Update(eventKey, score, (response) =>
      {
        // The in-flight amount is released whether or not the call succeeded. On failure
        // offlineProgress still holds the delta, so the next progress change sends it again.
        sending -= score;
        if (response.ok)
        {
          // The server total in result "a" is written through SetValue, not the progress setter,
          // so it does not create another delta and send.
          SetValue(PROGRESS, Convert.ToInt64(((IDictionary<string, object>)response.result)["a"]), true);
          NotifyListenersCallback(null);

          if (callback != null)
            callback(score);
        }
      });
    }
  }
}
