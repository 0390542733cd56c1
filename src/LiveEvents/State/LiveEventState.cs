/*
 * The persistable "liveEvents" root: a stored container of active events, each wrapped in a
 * LiveEventProgress held in activeEvents, plus a completion handler. InitializeActiveEvents first
 * rekeys entries saved under a bare event id, then builds one progress object per entry.
 * GetProgress starts a coroutine that refreshes each active event's remainingTime every 0.1
 * seconds and marks it Completed at zero. The coroutine ends itself once no events remain, and any
 * state change or ResetEventState stops it until GetProgress runs again. CompleteEvent moves a key
 * out of the active sets into completedEvents.
 */
using Model;
using LiveEvents.Model;
using State;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace LiveEvents.State
{
	public sealed class LiveEventState : PersistableStateHandler
	{
		private const string ACTIVE_EVENTS = "activeEvents";
		private const string COMPLETED_EVENTS = "completedEvents";
    private const string EVENT_ID = "eventID";
    private const string END_DATE = "endDate";

    /// <summary>
    /// Handle of the running UpdateRemaining coroutine; null lets StartTimer start a new one.
    /// </summary>
    private Coroutine timer;

    public override string Key
    {
      get { return "liveEvents"; }
    }

    public PersistentCompletionHandler completedEvents { get; private set; }
    public Dictionary<string, LiveEventProgress> activeEvents { get; private set; }

    public override void Initialize(IDictionary<string, object> topLevelState)
    {
      base.Initialize(topLevelState);

      activeEvents = new Dictionary<string, LiveEventProgress>();

      // Changes in the completion handler notify this handler's listeners.
      completedEvents = BuildStateHandlerWithKeyAndCallback<PersistentCompletionHandler>(COMPLETED_EVENTS, state, NotifyListenersCallback);
    }

    /// <summary>
    /// An entry counts as old when its key equals its stored eventID. It is rekeyed to
    /// eventID_endDate, e.g. key "e1" with endDate 200 becomes "e1_200". If that key already
    /// exists, the old entry is only dropped.
    /// </summary>
    private void MigrateOldEvents()
    {
      var container = GetOrCreateStateContainer(ACTIVE_EVENTS);
      var migration = new Dictionary<string, string>();
      var obsolete = new List<string>();

      // Changes are collected here and applied after the loop, so the container is not altered
      // while it is enumerated.
      foreach (var pair in container)
      {
        string eventID = gs.data.Data.Opt(pair.Value, EVENT_ID, (string)null);
        long endTime = gs.data.Data.Opt(pair.Value, END_DATE, 0L);

        var key = pair.Key;
        
        if (key == eventID)
        {
          key = eventID + "_" + endTime;

          if (!container.ContainsKey(key))
          {
            // This should only be the case for old event state
            migration.Add(eventID, key);
          }

          obsolete.Add(eventID);
        }
      }

      // Transform old event state to new target save keys
      foreach (var pair in migration)
      {
        container.Add(pair.Value, container[pair.Key]);
      }

      // Remove old event state
      foreach (var eventId in obsolete)
      {
        container.Remove(eventId);
      }
    }    

    public void InitializeActiveEvents()
    {
      // Migration must run first so that progress objects are built only under the new keys.
      MigrateOldEvents();

      var container = GetOrCreateStateContainer(ACTIVE_EVENTS);

      foreach (var pair in container)
      {                
        GetProgress(pair.Key, gs.data.Data.Opt(pair.Value, EVENT_ID, (string)null));
      }
    }

    public LiveEventProgress GetProgress(string eventKey, string eventId)
    {
      // The result comes from GetOrCreate over activeEvents and the ACTIVE_EVENTS container; the
      // id and key are stamped on it on every call.
      var result = GetOrCreate(activeEvents, ACTIVE_EVENTS, eventKey);

      result.eventID = eventId;
      result.eventKey = eventKey;

      // Each call restarts the timer if it had stopped, e.g. after OnStateChanged.
      StartTimer();

      return result;
    }

    public void CompleteEvent(string eventKey, string eventId)
    {
      // This local is the stored container and this.activeEvents is the in-memory map. Removing
      // both the id and the key from each covers entries held under either the bare-id form or the
      // composite key.
      var activeEvents = GetOrCreateStateContainer(ACTIVE_EVENTS);
      completedEvents.MarkCompleted(eventKey);
      this.activeEvents.Remove(eventId);
      this.activeEvents.Remove(eventKey);
      activeEvents.Remove(eventId);
      activeEvents.Remove(eventKey);
      NotifyListenersCallback(null);
    }

    public bool IsComplete(ScheduleData scheduleData)
    {
      return completedEvents.IsComplete(scheduleData.EventKey);
    }

    public bool IsComplete(LiveEventProgress progressData)
    {
      return completedEvents.IsComplete(progressData.eventKey);
    }

    public void ResetEventState()
    {
      StopTimer();
      var activeEvents = GetOrCreateStateContainer(ACTIVE_EVENTS);
      this.activeEvents.Clear();
      activeEvents.Clear();

      NotifyListenersCallback(null);
    }

    private void StartTimer()
    {
      if (timer == null)
      {
        timer = Util.SingletonBehaviour<GlobalState>.Instance.RunCoroutine(UpdateRemaining());
      }
    }

    private void StopTimer()
    {
      if (timer != null)
      {
        Util.SingletonBehaviour<GlobalState>.Instance.StopCoroutine(timer);
        timer = null;
      }
    }

    protected override void OnStateChanged()
    {
      base.OnStateChanged();
      // Any state change halts the timer; the next GetProgress starts it again.
      StopTimer();
    }

    private IEnumerator UpdateRemaining()
    {
      // Ticks every 0.1 s. elapsed sums Time.time between ticks so that whole seconds can be
      // counted for the fallback countdown.
      var tick = new WaitForSeconds(0.1f);
      var time = Time.time;
      float elapsed = 0;

			// Waits one frame before the first tick.
			yield return null;

      while (activeEvents.Count > 0)
      {
        elapsed += (Time.time - time);
        var now = Util.DateTimeUtil.GetUnixTime();
        foreach (var currentEvent in activeEvents.Values)
        {
          UpdateSecondsRemaining(currentEvent, elapsed, now);
        }
        if (elapsed >= 1f)
        {
          // Keeps only the fraction (e.g. 1.3 becomes 0.3), so each whole second is counted once.
          elapsed -= Mathf.Floor(elapsed);
        }
        time = Time.time;
        yield return tick;
      }

      // Clearing the handle lets StartTimer launch a fresh coroutine later.
      timer = null;
    }

    private void UpdateSecondsRemaining(LiveEventProgress currentEvent, float elapsed, long now)
    {
      // actual is the seconds left by the device clock.
      var actual = currentEvent.endDate - now;

      if (!currentEvent.Completed)
      {
        // Zero or less marks the event complete. A stored value at or above actual snaps down to
        // it. A stored value already below actual counts down by whole elapsed seconds.
        // remainingTime therefore never rises here.
        if (currentEvent.remainingTime <= 0)
        {
          currentEvent.Completed = true;
        }
        else if (currentEvent.remainingTime >= actual)
        {
          currentEvent.remainingTime = actual;
        }
        else if (elapsed >= 1)
        {
          Debug.LogFormat("I'm in the backup tick and elapse = {0}", elapsed);
          currentEvent.remainingTime -= (long)System.Math.Floor(elapsed);
        }
      }
    }
  }
}
