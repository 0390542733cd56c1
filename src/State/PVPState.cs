/*
 * Stores the player's current PVP event id and whether that event's final reward was claimed, as
 * keyed values in the inherited state. SetData starts a new event with the reward unclaimed, and
 * ResetData clears both.
 */
using UnityEngine;

namespace State {
  public sealed class PVPState : PersistableStateHandler {

    // local state
    private const string EVENT_ID = "eventID";
    private const string END_TIME = "endTime";
    private const string CLAIMED_FINAL_REWARD = "claimedFinalReward";

    public PVPState() {}

    public string eventID {
      get {
        return GetValue<string>(EVENT_ID, string.Empty);
      }
      set {
        SetValue<string>(EVENT_ID, value, true);
      }
    }

    public bool claimedFinalReward {
      get {
        return GetValue<bool>(CLAIMED_FINAL_REWARD, false);
      }
      set {
        SetValue<bool>(CLAIMED_FINAL_REWARD, value, true);
      }
    }

    public void SetData(string newEventID) {
      eventID = newEventID;
      // This is cleared so that a claim from the previous event does not carry over to the new
      // one.
      claimedFinalReward = false;
    }

    public void ResetData() {
      eventID = string.Empty;
      claimedFinalReward = false;
    }
  }
}
